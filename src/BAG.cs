using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;

namespace BAG
{
	/// <summary>
	/// Holds what the YJ has reported and sends it requests. ProcessRecord stores what each record
	/// carries; the control panel and its sub-panels read it from here.
	/// </summary>
	public static class BAG
	{
		/// <summary>
		/// The portal every request goes through
		/// </summary>
		public static Portal PortalReference;

		/// <summary>
		/// True once a good record has arrived on the current portal
		/// </summary>
		public static bool ItsAlive;

		public static string FirmwareVersion = "";
		public static string SerialNumber = "";
		public static bool GPSPowerIsOff;

		/// <summary>
		/// Noise floor in dBm by channel, 0 to 14; -130 is no reading
		/// </summary>
		public static short[] Noise = new short[15];

		/// <summary>
		/// Channel the next band data request listens on
		/// </summary>
		public static int CurrentChannel = 1;

		public static GPSData ThisGPS;
		public static PacketData ThisMAC;
		public static PacketData SingleMAC;

		/// <summary>
		/// Latest spectrum sweep: dBm of each 1 MHz bin from 2400 to 2483 MHz
		/// </summary>
		public static sbyte[] SpecData = new sbyte[84];

		// The MAC list's filters, set on the Security tab.
		public static bool FilterThreshold;
		public static int FilterRssiThreshold = -80;
		public static bool FilterInactivity;
		public static int FilterInactivityTime = 30;
		public static bool SecurityCheck;
		public static bool SecurityShowInList = true;

		/// <summary>
		/// True once the band data chain runs on the current portal
		/// </summary>
		private static bool ScanStarted;

		/// <summary>
		/// Manufacturer names by OUI ("00-0C-41"), read from the OuiFile on first use
		/// </summary>
		private static Dictionary<string, string> Oui;

		/// <summary>
		/// Keeps the portal that requests go through; a new portal is a new link.
		/// </summary>
		public static void SetPortalReference (ref Portal p)
		{
			PortalReference = p;
			ItsAlive = false;
			ScanStarted = false;
		}

		/// <summary>
		/// Asks for the firmware version
		/// </summary>
		public static void GetFirmwareVersion ()
		{
			Send (0x01, new byte[0], PortalReference);
		}

		/// <summary>
		/// Asks for the serial number
		/// </summary>
		public static void GetSerialNumber (ref Portal p)
		{
			Send (0x02, new byte[0], p);
		}

		/// <summary>
		/// Turns the GPS on (0x01) or off (0x00)
		/// </summary>
		public static void SetGPSPower (byte state, ref Portal p)
		{
			Send (0x03, new byte[] { state }, p);
		}

		/// <summary>
		/// Asks for band data on CurrentChannel
		/// </summary>
		public static void GetBandData (ref Portal p)
		{
			Send (0x09, new byte[] { (byte)CurrentChannel }, p);
		}

		/// <summary>
		/// Asks for one radio's security details; the answer comes as a 0x12 record.
		/// </summary>
		public static void GetSecurity (byte[] mac, uint channel)
		{
			byte[] data = new byte[7];
			Array.Copy (mac, data, 6);
			data[6] = (byte)channel;
			Send (0x12, data, PortalReference);
		}

		/// <summary>
		/// Sends a request through a portal, if there is one
		/// </summary>
		private static void Send (byte id, byte[] data, Portal p)
		{
			if (p != null)
			{
				p.Send (id, data);
			}
		}

		/// <summary>
		/// Clears the noise readings and starts the band data chain, once per portal.
		/// </summary>
		public static void InitializeScanData ()
		{
			if (ScanStarted)
			{
				return;
			}
			ScanStarted = true;
			for (int i = 0; i < Noise.Length; i++)
			{
				Noise[i] = -130;
			}
			GetBandData (ref PortalReference);
		}

		/// <summary>
		/// Stores what a record from the YJ carries.
		/// </summary>
		/// <returns>The record ID, or -1 for an unknown ID or data too short for it</returns>
		public static int ProcessRecord (int id, byte[] data, uint length)
		{
			switch (id)
			{
			case 0x01:
				FirmwareVersion = Encoding.ASCII.GetString (data, 0, (int)length);
				break;
			case 0x02:
				SerialNumber = Encoding.ASCII.GetString (data, 0, (int)length);
				break;
			case 0x03:
				if (length < 1)
				{
					return -1;
				}
				GPSPowerIsOff = data[0] == 0x00;
				break;
			case 0x09:
				if (length < 2 || data[0] >= Noise.Length)
				{
					return -1;
				}
				Noise[data[0]] = (sbyte)data[1];
				break;
			case 0x10:
				GPSData g = ParseGGA (Encoding.ASCII.GetString (data, 0, (int)length));
				if (g == null)
				{
					return -1;
				}
				ThisGPS = g;
				break;
			case 0x11:
			case 0x12:
				if (length < 29 || length < 29 + data[28])
				{
					return -1;
				}
				if (id == 0x11)
				{
					ThisMAC = DecodeMac (data);
				}
				else
				{
					SingleMAC = DecodeMac (data);
				}
				break;
			case 0x13:
				if (length < 84)
				{
					return -1;
				}
				sbyte[] spec = new sbyte[84];
				Buffer.BlockCopy (data, 0, spec, 0, 84);
				SpecData = spec;
				break;
			default:
				return -1;
			}
			ItsAlive = true;
			return id;
		}

		/// <summary>
		/// Decodes a MAC record into a new PacketData.
		/// </summary>
		private static PacketData DecodeMac (byte[] data)
		{
			PacketData pd = new PacketData ();
			pd.channel = data[0];
			pd.rssi = (sbyte)data[1];
			pd.rate = data[2];
			pd.flags = data[3];
			// Frame control first: it clears Wep when the protected bit is off, while the
			// capabilities' privacy bit only sets it.
			pd.frame_control = (ushort)(data[4] | data[5] << 8);
			pd.capabilities = (ushort)(data[6] | data[7] << 8);
			pd.packet_length = (ushort)(data[8] | data[9] << 8);
			for (int i = 0; i < 3; i++)
			{
				pd.strAddress[i] = BitConverter.ToString (data, 10 + 6 * i, 6);
			}
			pd.mac = new byte[6];
			Array.Copy (data, 16, pd.mac, 0, 6);
			pd.strSSID = Encoding.ASCII.GetString (data, 29, data[28]);
			pd.strManufacturer = Manufacturer (pd.strAddress[1]);
			pd.Ap = pd.type == SingleMacData.TYPE_AP;
			pd.auth = pd.Wep;
			pd.time = DateTime.Now;
			return pd;
		}

		/// <summary>
		/// Looks up the maker of an address in the IEEE OUI list that App.config's OuiFile names.
		/// </summary>
		/// <param name="address">Address in the 00-11-22-33-44-55 form</param>
		/// <returns>The maker, or "" when it is not listed</returns>
		private static string Manufacturer (string address)
		{
			if (Oui == null)
			{
				Dictionary<string, string> oui = new Dictionary<string, string> ();
				string file = ConfigurationManager.AppSettings["OuiFile"];
				if (file != null && File.Exists (file))
				{
					foreach (string line in File.ReadAllLines (file))
					{
						int hex = line.IndexOf ("(hex)");
						if (hex >= 8)
						{
							oui[line.Substring (0, 8)] = line.Substring (hex + 5).Trim ();
						}
					}
				}
				Oui = oui;
			}
			string name;
			return Oui.TryGetValue (address.Substring (0, 8), out name) ? name : "";
		}

		/// <summary>
		/// Reads a GGA sentence: $GPGGA,hhmmss,ddmm.mmm,N,dddmm.mmm,E,quality,satellites,hdop,altitude,M,...
		/// </summary>
		/// <returns>The fix, or null when the sentence is not a GGA</returns>
		private static GPSData ParseGGA (string sentence)
		{
			string[] f = sentence.Split (',');
			if (f.Length < 10 || !f[0].EndsWith ("GGA") || f[1].Length < 6)
			{
				return null;
			}
			GPSData g = new GPSData ();
			g.Time = f[1].Substring (0, 2) + ":" + f[1].Substring (2, 2) + ":" + f[1].Substring (4, 2);
			g.Latitude = Degrees (f[2], 2) * (f[3] == "S" ? -1 : 1);
			g.Longitude = Degrees (f[4], 3) * (f[5] == "W" ? -1 : 1);
			g.Quality = (int)Number (f[6]);
			g.Satellites = (int)Number (f[7]);
			g.Altitude = Number (f[9]);
			return g;
		}

		/// <summary>
		/// Turns NMEA's d..dmm.mmm, with the given number of degree digits, into decimal degrees.
		/// </summary>
		private static double Degrees (string value, int digits)
		{
			if (value.Length < digits)
			{
				return 0;
			}
			return Number (value.Substring (0, digits)) + Number (value.Substring (digits)) / 60;
		}

		private static double Number (string value)
		{
			double d;
			return double.TryParse (value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}
	}
}
