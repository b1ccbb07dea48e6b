using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The GPS panel: the latest fix's time, position, altitude and satellites.
	/// </summary>
	public class GPS : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblFix;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="top">Top position</param>
		/// <param name="left">Left position</param>
		public GPS (Control c, int top, int left)
		{
			InitializeComponent ();
			this.Parent = c;
			this.Top = top;
			this.Left = left;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.lblFix = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			//
			// lblFix
			//
			this.lblFix.Font = new System.Drawing.Font (System.Drawing.FontFamily.GenericSansSerif, 10F);
			this.lblFix.Location = new System.Drawing.Point (8, 8);
			this.lblFix.Name = "lblFix";
			this.lblFix.Size = new System.Drawing.Size (224, 160);
			this.lblFix.Text = "No GPS fix";
			//
			// GPS
			//
			this.BackColor = System.Drawing.Color.Black;
			this.ForeColor = System.Drawing.Color.FromArgb (0, 224, 128);
			this.Controls.Add (this.lblFix);
			this.Name = "GPS";
			this.Size = new System.Drawing.Size (240, 218);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Shows a new fix.
		/// </summary>
		public void Update (GPSData g)
		{
			this.lblFix.Text = String.Format (System.Globalization.CultureInfo.InvariantCulture,
				"Time (UTC): {0}\nLatitude: {1:0.00000}\nLongitude: {2:0.00000}\nAltitude: {3:0.0} m\nSatellites: {4}",
				g.Time, g.Latitude, g.Longitude, g.Altitude, g.Satellites);
		}
	}
}
