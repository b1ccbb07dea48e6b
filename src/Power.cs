using System;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The Power panel: switches the YJ's GPS on and off.
	/// </summary>
	public class Power : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox cbGPS;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		public Power (Control c)
		{
			InitializeComponent ();
			this.cbGPS.Checked = !BAG.GPSPowerIsOff;
			this.cbGPS.CheckedChanged += new System.EventHandler (this.cbGPS_CheckedChanged);
			this.Parent = c;
			this.Top = 52;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.cbGPS = new System.Windows.Forms.CheckBox ();
			this.SuspendLayout ();
			//
			// cbGPS
			//
			this.cbGPS.Location = new System.Drawing.Point (40, 60);
			this.cbGPS.Name = "cbGPS";
			this.cbGPS.Size = new System.Drawing.Size (160, 30);
			this.cbGPS.Text = "GPS power on";
			//
			// Power
			//
			this.BackColor = System.Drawing.Color.Yellow;
			this.ForeColor = System.Drawing.Color.Black;
			this.Controls.Add (this.cbGPS);
			this.Name = "Power";
			this.Size = new System.Drawing.Size (240, 218);
			this.ResumeLayout (false);
		}

		private void cbGPS_CheckedChanged (object sender, System.EventArgs e)
		{
			BAG.SetGPSPower ((byte)(this.cbGPS.Checked ? 0x01 : 0x00), ref BAG.PortalReference);
		}
	}
}
