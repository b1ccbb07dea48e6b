using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The power button: a tap closes the program's form.
	/// </summary>
	public class PowerCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PowerCtrl ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.SuspendLayout ();
			//
			// PowerCtrl
			//
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "PowerCtrl";
			this.Size = new System.Drawing.Size (32, 32);
			this.Paint += new System.Windows.Forms.PaintEventHandler (this.PowerCtrl_Paint);
			this.Click += new System.EventHandler (this.PowerCtrl_Click);
			this.ResumeLayout (false);
		}

		private void PowerCtrl_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			using (Pen p = new Pen (Color.Red, 2))
			{
				e.Graphics.DrawArc (p, 7, 7, 18, 18, -60, 300);
				e.Graphics.DrawLine (p, 16, 4, 16, 15);
			}
		}

		private void PowerCtrl_Click (object sender, System.EventArgs e)
		{
			this.FindForm ().Close ();
		}
	}
}
