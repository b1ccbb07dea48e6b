using System;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The program's window: holds the control panel, built once the form's handle exists.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Control panel object
		/// </summary>
		public ControlPanel cp;

		/// <summary>
		/// Constructor
		/// </summary>
		public MainForm ()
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
			// MainForm
			//
			this.ClientSize = new System.Drawing.Size (240, 270);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "BAG";
			this.Load += new System.EventHandler (this.MainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.MainForm_FormClosing);
			this.ResumeLayout (false);
		}

		private void MainForm_Load (object sender, System.EventArgs e)
		{
			this.cp = new ControlPanel (this);
		}

		private void MainForm_FormClosing (object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			this.cp.Stop ();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main ()
		{
			Application.Run (new MainForm ());
		}
	}
}
