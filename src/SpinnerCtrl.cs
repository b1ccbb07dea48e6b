/*
 * Draws a 32-pixel black square with a grey circle and a white hand. The hand steps one eighth of
 * a turn every 250 ms, but only while BAG.ItsAlive holds, so it stops wherever it is when that
 * flag goes false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// A small spinning wheel that turns while the YJ answers (BAG.ItsAlive).
	/// </summary>
	public class SpinnerCtrl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer SpinTimer;
		private int Step;

		/// <summary>
		/// Constructor
		/// </summary>
		public SpinnerCtrl ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			this.SpinTimer = new System.Windows.Forms.Timer (this.components);
			this.SuspendLayout ();
			//
			// SpinTimer
			//
			this.SpinTimer.Enabled = true;
			this.SpinTimer.Interval = 250;
			this.SpinTimer.Tick += new System.EventHandler (this.SpinTimer_Tick);
			//
			// SpinnerCtrl
			//
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "SpinnerCtrl";
			this.Size = new System.Drawing.Size (32, 32);
			this.Paint += new System.Windows.Forms.PaintEventHandler (this.SpinnerCtrl_Paint);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Handles cleanup
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void SpinTimer_Tick (object sender, System.EventArgs e)
		{
			if (BAG.ItsAlive)
			{
				// Step stays in 0..7 and wraps from 7 to 0. Paint turns it into Step·π/4 radians,
				// so Step 2 gives π/2, a hand pointing straight down because screen y grows
				// downward.
				this.Step = (this.Step + 1) % 8;
				this.Invalidate ();
			}
		}

		private void SpinnerCtrl_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			double a = this.Step * Math.PI / 4;
			e.Graphics.DrawEllipse (Pens.Gray, 4, 4, 23, 23);
			// The hand runs 11 pixels from (16,16), which keeps it inside the circle drawn from
			// (4,4) with a 23-pixel width, a radius of 11.5.
			e.Graphics.DrawLine (Pens.White, 16, 16, 16 + (float)(11 * Math.Cos (a)), 16 + (float)(11 * Math.Sin (a)));
		}
	}
}
