using System;
using System.IO;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The log strip: while its Log box is checked, every record from the YJ adds a line to the
	/// log file (time, ID, length, data in hex).
	/// </summary>
	public class LogPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The log file
		/// </summary>
		public string LogFile = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "BAG.log");

		private System.Windows.Forms.CheckBox cbLog;
		private System.Windows.Forms.Label lblFile;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="left">Left position</param>
		/// <param name="top">Top position</param>
		public LogPanel (Control c, int left, int top)
		{
			InitializeComponent ();
			this.Parent = c;
			this.Left = left;
			this.Top = top;
			this.lblFile.Text = this.LogFile;
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.cbLog = new System.Windows.Forms.CheckBox ();
			this.lblFile = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			//
			// cbLog
			//
			this.cbLog.Location = new System.Drawing.Point (4, 8);
			this.cbLog.Name = "cbLog";
			this.cbLog.Size = new System.Drawing.Size (50, 24);
			this.cbLog.Text = "Log";
			//
			// lblFile
			//
			this.lblFile.Location = new System.Drawing.Point (56, 4);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size (180, 32);
			//
			// LogPanel
			//
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ForeColor = System.Drawing.Color.Black;
			this.Controls.Add (this.cbLog);
			this.Controls.Add (this.lblFile);
			this.Name = "LogPanel";
			this.Size = new System.Drawing.Size (240, 40);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// True while the Log box is checked
		/// </summary>
		public bool Logging
		{
			get
			{
				return this.cbLog.Checked;
			}
		}

		/// <summary>
		/// Appends one record to the log file.
		/// </summary>
		/// <param name="id">Record ID</param>
		/// <param name="data">Record data</param>
		/// <param name="length">Length of the record data</param>
		public void Log (int id, byte[] data, uint length)
		{
			string hex = BitConverter.ToString (data, 0, (int)length).Replace ('-', ' ');
			File.AppendAllText (this.LogFile, String.Format ("{0:HH:mm:ss.fff} {1:X2} {2} {3}\n", DateTime.Now, id, length, hex));
		}
	}
}
