namespace BAG
{
	/// <summary>
	/// One GPS fix, taken from an NMEA GGA sentence.
	/// </summary>
	public class GPSData
	{
		/// <summary>
		/// UTC time of the fix, hh:mm:ss
		/// </summary>
		public string Time;

		/// <summary>
		/// Latitude in decimal degrees, south negative
		/// </summary>
		public double Latitude;

		/// <summary>
		/// Longitude in decimal degrees, west negative
		/// </summary>
		public double Longitude;

		/// <summary>
		/// Fix quality: 0 no fix, 1 GPS, 2 DGPS
		/// </summary>
		public int Quality;

		/// <summary>
		/// Satellites in use
		/// </summary>
		public int Satellites;

		/// <summary>
		/// Altitude above mean sea level in metres
		/// </summary>
		public double Altitude;
	}
}
