using System;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The System Information panel: the YJ's firmware version and serial number.
	/// </summary>
	public class SystemInfo : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblInfo;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="firmware">Firmware version</param>
		/// <param name="serial">Serial number</param>
		public SystemInfo (Control c, string firmware, string serial)
		{
			InitializeComponent ();
			this.lblInfo.Text = "Firmware version: " + firmware + "\n\nSerial number: " + serial;
			this.Parent = c;
			this.Top = 52;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.lblInfo = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			//
			// lblInfo
			//
			this.lblInfo.Font = new System.Drawing.Font (System.Drawing.FontFamily.GenericSansSerif, 10F);
			this.lblInfo.Location = new System.Drawing.Point (8, 8);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size (224, 160);
			//
			// SystemInfo
			//
			this.BackColor = System.Drawing.Color.White;
			this.ForeColor = System.Drawing.Color.FromArgb (128, 0, 0);
			this.Controls.Add (this.lblInfo);
			this.Name = "SystemInfo";
			this.Size = new System.Drawing.Size (240, 218);
			this.ResumeLayout (false);
		}
	}
}
