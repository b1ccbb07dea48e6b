/*
 * The panel loads BAG's six filter values into its controls and writes all of them back whenever
 * any control changes, so BAG always holds the whole panel's state and not just the last edit.
 * rbOpen has no handler of its own. Its changes still arrive through rbWep: the two buttons share
 * a parent, so checking one unchecks the other and raises rbWep's CheckedChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The Security panel: sets the MAC list's filters (security, RSSI threshold, inactivity).
	/// Its controls start from BAG's current values, since every tab choice builds a new panel.
	/// </summary>
	public class Authorization : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox cbSecurity;
		private System.Windows.Forms.RadioButton rbWep;
		private System.Windows.Forms.RadioButton rbOpen;
		private System.Windows.Forms.CheckBox cbThreshold;
		private System.Windows.Forms.NumericUpDown nudThreshold;
		private System.Windows.Forms.CheckBox cbInactivity;
		private System.Windows.Forms.NumericUpDown nudInactivity;

		/// <summary>
		/// False while the constructor loads BAG's values into the controls
		/// </summary>
		private bool Loaded;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="top">Top position</param>
		/// <param name="left">Left position</param>
		/// <param name="color">Background colour</param>
		public Authorization (Control c, int top, int left, Color color)
		{
			// This must run first. It creates the controls and hooks Filter_Changed to them, so
			// every assignment below already raises that handler.
			InitializeComponent ();
			this.cbSecurity.Checked = BAG.SecurityCheck;
			// The two buttons are set as opposites: SecurityShowInList true selects "WEP only",
			// false selects "Open only".
			this.rbWep.Checked = BAG.SecurityShowInList;
			this.rbOpen.Checked = !BAG.SecurityShowInList;
			this.cbThreshold.Checked = BAG.FilterThreshold;
			// NumericUpDown rejects a value outside Minimum to Maximum with an exception, so BAG's
			// value must stay within -120 to 0. The default of -80 fits.
			this.nudThreshold.Value = BAG.FilterRssiThreshold;
			this.cbInactivity.Checked = BAG.FilterInactivity;
			// The range here is 0 to 3600, and BAG's default of 30 fits.
			this.nudInactivity.Value = BAG.FilterInactivityTime;
			// This is set only after every control holds BAG's value. Were it set earlier, the
			// first assignment (cbSecurity) would copy the still-unset rbWep and threshold boxes
			// back into BAG, overwriting the stored filters.
			this.Loaded = true;
			this.BackColor = color;
			this.Parent = c;
			this.Top = top;
			this.Left = left;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.cbSecurity = new System.Windows.Forms.CheckBox ();
			this.rbWep = new System.Windows.Forms.RadioButton ();
			this.rbOpen = new System.Windows.Forms.RadioButton ();
			this.cbThreshold = new System.Windows.Forms.CheckBox ();
			this.nudThreshold = new System.Windows.Forms.NumericUpDown ();
			this.cbInactivity = new System.Windows.Forms.CheckBox ();
			this.nudInactivity = new System.Windows.Forms.NumericUpDown ();
			this.SuspendLayout ();
			//
			// cbSecurity
			//
			this.cbSecurity.Location = new System.Drawing.Point (8, 8);
			this.cbSecurity.Name = "cbSecurity";
			this.cbSecurity.Size = new System.Drawing.Size (224, 22);
			this.cbSecurity.Text = "Security filter";
			this.cbSecurity.CheckedChanged += new System.EventHandler (this.Filter_Changed);
			//
			// rbWep
			//
			this.rbWep.Location = new System.Drawing.Point (28, 32);
			this.rbWep.Name = "rbWep";
			this.rbWep.Size = new System.Drawing.Size (90, 22);
			this.rbWep.Text = "WEP only";
			this.rbWep.CheckedChanged += new System.EventHandler (this.Filter_Changed);
			//
			// rbOpen
			//
			this.rbOpen.Location = new System.Drawing.Point (122, 32);
			this.rbOpen.Name = "rbOpen";
			this.rbOpen.Size = new System.Drawing.Size (100, 22);
			this.rbOpen.Text = "Open only";
			//
			// cbThreshold
			//
			this.cbThreshold.Location = new System.Drawing.Point (8, 64);
			this.cbThreshold.Name = "cbThreshold";
			this.cbThreshold.Size = new System.Drawing.Size (150, 22);
			this.cbThreshold.Text = "RSSI threshold (dBm)";
			this.cbThreshold.CheckedChanged += new System.EventHandler (this.Filter_Changed);
			//
			// nudThreshold
			//
			this.nudThreshold.Location = new System.Drawing.Point (170, 64);
			// The threshold covers -120 to 0 dBm, the same span the Spectrum panel's scale starts
			// from.
			this.nudThreshold.Maximum = new decimal (0);
			this.nudThreshold.Minimum = new decimal (-120);
			this.nudThreshold.Name = "nudThreshold";
			this.nudThreshold.Size = new System.Drawing.Size (60, 22);
			this.nudThreshold.ValueChanged += new System.EventHandler (this.Filter_Changed);
			//
			// cbInactivity
			//
			this.cbInactivity.Location = new System.Drawing.Point (8, 96);
			this.cbInactivity.Name = "cbInactivity";
			this.cbInactivity.Size = new System.Drawing.Size (150, 22);
			this.cbInactivity.Text = "Inactivity (seconds)";
			this.cbInactivity.CheckedChanged += new System.EventHandler (this.Filter_Changed);
			//
			// nudInactivity
			//
			this.nudInactivity.Location = new System.Drawing.Point (170, 96);
			// Minimum keeps its default of 0, so inactivity runs from 0 to 3600 seconds.
			this.nudInactivity.Maximum = new decimal (3600);
			this.nudInactivity.Name = "nudInactivity";
			this.nudInactivity.Size = new System.Drawing.Size (60, 22);
			this.nudInactivity.ValueChanged += new System.EventHandler (this.Filter_Changed);
			//
			// Authorization
			//
			this.ForeColor = System.Drawing.Color.Black;
			this.Controls.Add (this.cbSecurity);
			this.Controls.Add (this.rbWep);
			this.Controls.Add (this.rbOpen);
			this.Controls.Add (this.cbThreshold);
			this.Controls.Add (this.nudThreshold);
			this.Controls.Add (this.cbInactivity);
			this.Controls.Add (this.nudInactivity);
			this.Name = "Authorization";
			this.Size = new System.Drawing.Size (240, 218);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Copies every control's state into BAG's filters.
		/// </summary>
		private void Filter_Changed (object sender, System.EventArgs e)
		{
			// This guard skips the events raised while the constructor is still loading values.
			if (!this.Loaded)
			{
				return;
			}
			BAG.SecurityCheck = this.cbSecurity.Checked;
			// The open-only choice has no field of its own: it is stored as SecurityShowInList
			// being false.
			BAG.SecurityShowInList = this.rbWep.Checked;
			BAG.FilterThreshold = this.cbThreshold.Checked;
			// The box's Value is a decimal. Its range of -120 to 0 always fits in an int.
			BAG.FilterRssiThreshold = (int)this.nudThreshold.Value;
			BAG.FilterInactivity = this.cbInactivity.Checked;
			BAG.FilterInactivityTime = (int)this.nudInactivity.Value;
		}
	}
}
