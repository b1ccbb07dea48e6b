// Stand-in for the YJ, the scanner device that the program talks to over a serial line. It is
// not the device: it serves the device's record protocol on 127.0.0.1:PORT, one client at a time,
// and answers from a scene file (see scene.txt) instead of a radio. Usage: YJ.exe SCENE PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace YJ
{
	/// <summary>
	/// One radio of the scene
	/// </summary>
	class Radio
	{
		public bool Ap;
		public byte[] Mac = new byte[6];
		public int Channel;
		public int Rssi;
		public bool Wep;
		public string Ssid = "";
	}

	/// <summary>
	/// The stand-in device: reads requests and writes the records that answer them.
	/// </summary>
	class Device
	{
		static string Version = "", Serial = "", Gps;
		static int Noise = -95;
		static List<Radio> Radios = new List<Radio> ();
		static Stream Client;
		static bool GpsOn;
		static object WriteLock = new object ();

		static void Main (string[] args)
		{
			Load (args[0]);
			TcpListener listener = new TcpListener (IPAddress.Loopback, int.Parse (args[1]));
			listener.Start ();
			Console.WriteLine ("YJ stand-in on 127.0.0.1:" + args[1]);
			Thread gps = new Thread (new ThreadStart (GpsLoop));
			gps.IsBackground = true;
			gps.Start ();
			while (true)
			{
				using (TcpClient c = listener.AcceptTcpClient ())
				{
					Console.WriteLine ("client connected");
					Serve (c.GetStream ());
					Console.WriteLine ("client gone");
				}
			}
		}

		/// <summary>
		/// Reads the scene: version, serial, noise, gps, ap and sta lines.
		/// </summary>
		static void Load (string file)
		{
			foreach (string line in File.ReadAllLines (file))
			{
				string[] f = line.Trim ().Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 2)
				{
					continue;
				}
				string rest = line.Trim ().Substring (f[0].Length).Trim ();
				switch (f[0])
				{
				case "version":
					Version = rest;
					break;
				case "serial":
					Serial = rest;
					break;
				case "noise":
					Noise = int.Parse (f[1]);
					break;
				case "gps":
					// GGA fields: latitude, N/S, longitude, E/W, quality, satellites, HDOP, altitude
					Gps = f[1] + "," + f[2] + "," + f[3] + "," + f[4] + ",1," + f[6] + ",0.9," + f[5];
					break;
				case "ap":
				case "sta":
					Radio r = new Radio ();
					r.Ap = f[0] == "ap";
					string[] octets = f[1].Split ('-', ':');
					for (int i = 0; i < 6; i++)
					{
						r.Mac[i] = Convert.ToByte (octets[i], 16);
					}
					r.Channel = int.Parse (f[2]);
					r.Rssi = int.Parse (f[3]);
					r.Wep = f[4] == "wep";
					if (r.Ap && f.Length > 5)
					{
						r.Ssid = string.Join (" ", f, 5, f.Length - 5);
					}
					Radios.Add (r);
					break;
				}
			}
		}

		/// <summary>
		/// Answers one client's requests until it goes.
		/// </summary>
		static void Serve (Stream s)
		{
			Client = s;
			GpsOn = false;
			try
			{
				byte[] head = new byte[3];
				while (Read (s, head))
				{
					byte[] data = new byte[head[1] | head[2] << 8];
					if (!Read (s, data))
					{
						break;
					}
					Console.WriteLine ("request {0:X2} {1}", head[0], BitConverter.ToString (data));
					Answer (head[0], data);
				}
			}
			catch (IOException)
			{
			}
			Client = null;
		}

		static bool Read (Stream s, byte[] buffer)
		{
			for (int got = 0, n; got < buffer.Length; got += n)
			{
				n = s.Read (buffer, got, buffer.Length - got);
				if (n <= 0)
				{
					return false;
				}
			}
			return true;
		}

		static void Answer (byte id, byte[] data)
		{
			switch (id)
			{
			case 0x01:
				Send (0x01, Encoding.ASCII.GetBytes (Version));
				break;
			case 0x02:
				Send (0x02, Encoding.ASCII.GetBytes (Serial));
				break;
			case 0x03:
				GpsOn = data.Length > 0 && data[0] == 0x01;
				Send (0x03, new byte[] { (byte)(GpsOn ? 0x03 : 0x00) });
				break;
			case 0x09:
				// Listen on the channel, then report each radio heard there, a sweep and the noise.
				int channel = data.Length > 0 ? data[0] : 0;
				Thread.Sleep (250);
				foreach (Radio r in Radios)
				{
					if (r.Channel == channel)
					{
						Send (0x11, Record (r, r.Ap ? channel : 0));
					}
				}
				Send (0x13, Sweep ());
				Send (0x09, new byte[] { (byte)channel, (byte)(sbyte)Noise });
				break;
			case 0x12:
				foreach (Radio r in Radios)
				{
					if (data.Length >= 6 && BitConverter.ToString (r.Mac) == BitConverter.ToString (data, 0, 6))
					{
						Send (0x12, Record (r, r.Channel));
					}
				}
				break;
			}
		}

		/// <summary>
		/// A radio's MAC record: an AP as a beacon with its SSID, a station as a data frame.
		/// </summary>
		static byte[] Record (Radio r, int channel)
		{
			byte[] ssid = Encoding.ASCII.GetBytes (r.Ssid);
			byte[] d = new byte[29 + ssid.Length];
			int fc = r.Ap ? 0x0080 : (r.Wep ? 0x4008 : 0x0008);
			int cap = r.Ap ? (r.Wep ? 0x0011 : 0x0001) : 0x0000;
			int length = r.Ap ? 42 + ssid.Length : 100;
			d[0] = (byte)channel;
			d[1] = (byte)(sbyte)r.Rssi;
			d[2] = (byte)(r.Ap ? 2 : 108);
			d[3] = (byte)(r.Ap ? 0x00 : 0x01);
			d[4] = (byte)fc;
			d[5] = (byte)(fc >> 8);
			d[6] = (byte)cap;
			d[7] = (byte)(cap >> 8);
			d[8] = (byte)length;
			d[9] = (byte)(length >> 8);
			for (int i = 0; i < 6; i++)
			{
				d[10 + i] = 0xFF;
			}
			r.Mac.CopyTo (d, 16);
			r.Mac.CopyTo (d, 22);
			d[28] = (byte)ssid.Length;
			ssid.CopyTo (d, 29);
			return d;
		}

		/// <summary>
		/// dBm of each 1 MHz bin from 2400 to 2483 MHz: each radio peaks at its channel's centre
		/// and falls to the noise floor 11 MHz away.
		/// </summary>
		static byte[] Sweep ()
		{
			byte[] d = new byte[84];
			for (int i = 0; i < 84; i++)
			{
				int level = Noise;
				foreach (Radio r in Radios)
				{
					int off = Math.Abs (2400 + i - (2407 + 5 * r.Channel));
					if (off <= 11)
					{
						level = Math.Max (level, r.Rssi - (r.Rssi - Noise) * off / 11);
					}
				}
				d[i] = (byte)(sbyte)level;
			}
			return d;
		}

		/// <summary>
		/// Sends a GGA fix with the clock's UTC time once a second while the GPS is on.
		/// </summary>
		static void GpsLoop ()
		{
			while (true)
			{
				Thread.Sleep (1000);
				if (GpsOn && Gps != null)
				{
					string body = "GPGGA," + DateTime.UtcNow.ToString ("HHmmss") + ".00," + Gps + ",M,0.0,M,,";
					int sum = 0;
					foreach (char ch in body)
					{
						sum ^= ch;
					}
					Send (0x10, Encoding.ASCII.GetBytes ("$" + body + "*" + sum.ToString ("X2")));
				}
			}
		}

		static void Send (byte id, byte[] data)
		{
			lock (WriteLock)
			{
				Stream s = Client;
				if (s == null)
				{
					return;
				}
				byte[] rec = new byte[3 + data.Length];
				rec[0] = id;
				rec[1] = (byte)data.Length;
				rec[2] = (byte)(data.Length >> 8);
				data.CopyTo (rec, 3);
				try
				{
					s.Write (rec, 0, rec.Length);
				}
				catch (IOException)
				{
				}
			}
		}
	}
}
