namespace BAG
{
	#region CLS_RECORD
	public class SingleMacData
	{
		public const int TYPE_AP			= 0x00;
		public const int TYPE_STA			= 0x01;

		public const int PT_MGMT			= 0x00;
		public const int PT_CONTROL			= 0x01;
		public const int PT_DATA			= 0x02;
		public const int PT_RESERVED			= 0x03;
		public const int PT_OTHER		        = -1;
		public const int PT_MGMT_BEACON			= 0x00;
		public const int PT_MGMT_PROBE_REQUEST		= 0x01;
		public const int PT_MGMT_PROBE_RESPONSE		= 0x02;

		// Bit flags used for the byte 'flags' member
		public const byte DEMOD_TYPE_DSSS			= 0x00;
		public const byte DEMOD_TYPE_OFDM			= 0x01;
		public string strSSID;
		public string	strManufacturer;

		public string[] strAddress = new string[3];
		public string typestr = "";

		public byte rate;
		public short rssi;
		public byte type;
		public byte flags;
		public ushort control_flags;
		public ushort packet_length;
		public bool ess;
		public bool ibss;
		public ushort fc;
		public bool Wep;
		public ushort cap;
		public byte channel;

		public byte[] mac = new byte[6];

		public int packet_type = -1;

		// Peak detect info.
		public Complex [] Mp = new Complex [252];
		public ushort PeakPos;

		public ushort frame_control
		{
			get
			{
				return this.fc;
			}
			set
			{
				this.fc = value;
				this.packet_type = -1;

				// Decodes the 802.11 frame control field: bits 2-3 give the type and bits 4-7 the
				// subtype. Only management (type 0) subtypes 4, 5 and 8 are recognized; for
				// example, 0x0080 gives subtype 8, a beacon. Anything else leaves -1.
				int frame_type	= (fc & 0xc) / 4; // Proper bits for frame control values taken from SDL
				int subtype	= (fc & 0xf0) / 16;

				switch (frame_type)
				{
				case PT_MGMT:
					// Now use the packet type related bits to infer a packet type 
					switch (subtype)
					{
					case 0x04:
						this.packet_type = PT_MGMT_PROBE_REQUEST;
						break;
					case 0x05:
						this.packet_type = PT_MGMT_PROBE_RESPONSE;
						break;
					case 0x08:
						this.packet_type = PT_MGMT_BEACON;
						break;
					}
					break;
				}

				// Bit 0x4000 turns Wep both on and off, while capabilities only turns it on.
				// Setting frame_control last can therefore clear a Wep flag set from the privacy
				// bit.
				if ( (fc & 0x4000) != 0)
				{
					this.Wep = true;
				}
				else 
				{
					this.Wep = false;
				}
			}
		}

		public ushort capabilities
		{
			get
			{
				return cap;
			}
			set
			{
				cap = value;
				if ((cap & 0x01) != 0)
				{
					this.ess = true;
				}
				else
				{
					this.ess = false;
				}

				if ((cap & 0x2) != 0)
				{
					this.ibss = true;
				}
				else
				{
					this.ibss = false;
				}

				if (ess == true)
				{
					this.type = TYPE_AP;
					this.typestr = "AP";
				}
				else
				{
					this.type = TYPE_STA;
					this.typestr = "STA";
				}

				if ((cap & 0x10) != 0)
				{
					this.Wep = true;
				}
			}
		}

		/// <summary>
		/// Copies only channel, addresses, rssi, strings, type, mac and the peak data. strAddress
		/// and mac are shared by reference, and Mp is copied element by element. All other fields
		/// keep their defaults.
		/// </summary>
		public SingleMacData(SingleMacData mi)
		{
			// Can't use memberwise clone since it formats address string for channel 0
			this.channel = mi.channel;
			this.strAddress = mi.strAddress;
			this.rssi = mi.rssi;
			this.strManufacturer = mi.strManufacturer;
			this.strSSID = mi.strSSID;
			this.type = mi.type;
			this.mac = mi.mac;
			this.PeakPos = mi.PeakPos;
			for (int i = 0; i < 252; i++)
			{
				this.Mp[i] = new Complex (mi.Mp[i].re, mi.Mp[i].im);
			}
		}

		public SingleMacData() 
		{
			strAddress[0] = "00-00-00-00-00-00";
			strSSID = "";
			strManufacturer = "";
			rssi = -120;
			channel = 0;
			type = 0;
			this.mac.Initialize();
			PeakPos = 0;
			for (int i = 0; i < 252; i++)
			{
				this.Mp[i] = new Complex (0,0);
			}
		}



	}


	#endregion
}
