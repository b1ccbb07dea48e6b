using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The Spectrum Analysis panel: the latest sweep as one bar per 1 MHz bin from 2400 to
	/// 2483 MHz, on a scale of -120 to -20 dBm.
	/// </summary>
	public class Spectrum : System.Windows.Forms.UserControl
	{
		private const float X0 = 28, BinWidth = 2.5F, Y0 = 8, Y1 = 178;
		private sbyte[] Sweep;
		private Color BarColor;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="top">Top position</param>
		/// <param name="left">Left position</param>
		/// <param name="color">Colour of the bars</param>
		public Spectrum (Control c, int top, int left, Color color)
		{
			InitializeComponent ();
			this.BarColor = color;
			this.Parent = c;
			this.Top = top;
			this.Left = left;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.SuspendLayout ();
			//
			// Spectrum
			//
			this.BackColor = System.Drawing.Color.Black;
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "Spectrum";
			this.Size = new System.Drawing.Size (240, 218);
			this.Paint += new System.Windows.Forms.PaintEventHandler (this.Spectrum_Paint);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Draws a new sweep.
		/// </summary>
		/// <param name="spec">dBm of each bin</param>
		public void Update (sbyte[] spec)
		{
			this.Sweep = spec;
			this.Invalidate ();
		}

		/// <summary>
		/// Height in pixels above the -120 dBm line for a level, within the scale
		/// </summary>
		private static float BarHeight (int dbm)
		{
			return (Math.Max (-120, Math.Min (-20, dbm)) + 120) * (Y1 - Y0) / 100;
		}

		private void Spectrum_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (Font f = new Font (FontFamily.GenericSansSerif, 6))
			using (SolidBrush bar = new SolidBrush (this.BarColor))
			{
				for (int dbm = -120; dbm <= -20; dbm += 50)
				{
					g.DrawLine (Pens.DimGray, X0, Y1 - BarHeight (dbm), X0 + 84 * BinWidth, Y1 - BarHeight (dbm));
					g.DrawString (dbm.ToString (), f, Brushes.White, 0, Y1 - BarHeight (dbm) - 5);
				}
				for (int ch = 1; ch <= 11; ch += 5)
				{
					g.DrawString (ch.ToString (), f, Brushes.White, X0 + (7 + 5 * ch) * BinWidth - 2, Y1 + 4);
				}
				g.DrawString ("MHz 2400 - 2483", f, Brushes.White, 80, Y1 + 18);
				if (this.Sweep != null)
				{
					for (int i = 0; i < this.Sweep.Length; i++)
					{
						float h = BarHeight (this.Sweep[i]);
						g.FillRectangle (bar, X0 + i * BinWidth, Y1 - h, BinWidth, h);
					}
				}
			}
		}
	}
}
