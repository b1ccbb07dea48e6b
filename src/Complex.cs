namespace BAG
{
	/// <summary>
	/// A complex number, one point of a MAC record's peak detect data.
	/// </summary>
	public class Complex
	{
		/// <summary>
		/// Real part
		/// </summary>
		public double re;

		/// <summary>
		/// Imaginary part
		/// </summary>
		public double im;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="re">Real part</param>
		/// <param name="im">Imaginary part</param>
		public Complex (double re, double im)
		{
			this.re = re;
			this.im = im;
		}
	}
}
