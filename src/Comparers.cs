using System.Collections.Generic;

namespace BAG
{
	/// <summary>
	/// Orders the MAC list by address
	/// </summary>
	public class MacComparer : IComparer<PacketData>
	{
		public int Compare (PacketData x, PacketData y)
		{
			return string.CompareOrdinal (x.strAddress[1], y.strAddress[1]);
		}
	}

	/// <summary>
	/// Orders the MAC list strongest first
	/// </summary>
	public class RSSIComparer : IComparer<PacketData>
	{
		public int Compare (PacketData x, PacketData y)
		{
			return y.rssi.CompareTo (x.rssi);
		}
	}

	/// <summary>
	/// Orders the MAC list by SSID
	/// </summary>
	public class SsidComparer : IComparer<PacketData>
	{
		public int Compare (PacketData x, PacketData y)
		{
			return string.CompareOrdinal (x.strSSID, y.strSSID);
		}
	}

	/// <summary>
	/// Orders the MAC list by channel
	/// </summary>
	public class ChannelComparer : IComparer<PacketData>
	{
		public int Compare (PacketData x, PacketData y)
		{
			return x.channel.CompareTo (y.channel);
		}
	}
}
