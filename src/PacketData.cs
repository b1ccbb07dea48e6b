namespace BAG
{
	/// <summary>
	/// One heard radio as the MAC list keeps it: the decoded MAC record plus whether it is an
	/// access point, whether it uses WEP and when it was last heard.
	/// </summary>
	public class PacketData : SingleMacData
	{
		/// <summary>
		/// True when the capabilities make this radio an access point
		/// </summary>
		public bool Ap;

		/// <summary>
		/// True when the radio uses WEP; the list marks the others "UN"
		/// </summary>
		public bool auth;

		/// <summary>
		/// When the radio was last heard
		/// </summary>
		public System.DateTime time;

		/// <summary>
		/// Constructor
		/// </summary>
		public PacketData ()
		{
		}

		/// <summary>
		/// Copies what SingleMacData copies plus Ap, auth and time; strAddress and mac stay shared.
		/// </summary>
		/// <param name="mi">The packet to copy</param>
		public PacketData (PacketData mi) : base (mi)
		{
			this.Ap = mi.Ap;
			this.auth = mi.auth;
			this.time = mi.time;
		}
	}
}
