/*
 * Keeps a paged, sortable list of heard radios and a details overlay. NewData hands each packet to
 * the UIList and refreshes the page label. A tap on a list entry raises Return, which sends a
 * security request through BAG.GetSecurity, and NewSMD shows the answer in lblDetails until a tap
 * hides it. Separately, the one-second timer rotates BAG.CurrentChannel, the channel that
 * BAG.GetBandData puts in its next request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The MAC Information panel: the list of heard radios with paging, sorting and Clear. Its
	/// channel timer steps the channel the band data requests listen on. A tap on a radio asks
	/// the YJ for its security details, shown over the list until tapped.
	/// </summary>
	public class MAC : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Steps BAG.CurrentChannel through 1 to 11
		/// </summary>
		public System.Windows.Forms.Timer ChannelChangeTimer;

		private System.ComponentModel.IContainer components;
		private UIList List;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.Button btnForward;
		private System.Windows.Forms.Label lblPage;
		private System.Windows.Forms.ComboBox cbSort;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Label lblDetails;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="c">Control to use as parent</param>
		/// <param name="top">Top position</param>
		/// <param name="left">Left position</param>
		public MAC (Control c, int top, int left)
		{
			InitializeComponent ();
			// The list sits at y 26, just below the 24-pixel row of buttons and the sort box.
			this.List = new UIList (this);
			this.List.Location = new Point (0, 26);
			this.List.Return += new UIList.ReturnEventHandler (this.List_Return);
			// lblDetails covers the same rectangle as the list, so it must be in front to hide the
			// list while it is shown.
			this.lblDetails.BringToFront ();
			// This raises cbSort_SelectedIndexChanged, which sets List.Sort to arrival order. It
			// has to come after List is assigned, because that handler uses it.
			this.cbSort.SelectedIndex = 0;
			this.Parent = c;
			this.Top = top;
			this.Left = left;
			// Fills the page label before any packet arrives.
			ShowPage ();
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			this.ChannelChangeTimer = new System.Windows.Forms.Timer (this.components);
			this.btnBack = new System.Windows.Forms.Button ();
			this.btnForward = new System.Windows.Forms.Button ();
			this.lblPage = new System.Windows.Forms.Label ();
			this.cbSort = new System.Windows.Forms.ComboBox ();
			this.btnClear = new System.Windows.Forms.Button ();
			this.lblDetails = new System.Windows.Forms.Label ();
			this.SuspendLayout ();
			//
			// ChannelChangeTimer
			//
			this.ChannelChangeTimer.Enabled = true;
			// The timer starts enabled when the panel is built, so the channel moves on every 1000
			// ms from then on.
			this.ChannelChangeTimer.Interval = 1000;
			this.ChannelChangeTimer.Tick += new System.EventHandler (this.ChannelChangeTimer_Tick);
			//
			// btnBack
			//
			this.btnBack.Location = new System.Drawing.Point (0, 0);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size (24, 24);
			this.btnBack.Text = "<";
			this.btnBack.Click += new System.EventHandler (this.btnBack_Click);
			//
			// btnForward
			//
			this.btnForward.Location = new System.Drawing.Point (26, 0);
			this.btnForward.Name = "btnForward";
			this.btnForward.Size = new System.Drawing.Size (24, 24);
			this.btnForward.Text = ">";
			this.btnForward.Click += new System.EventHandler (this.btnForward_Click);
			//
			// lblPage
			//
			this.lblPage.Location = new System.Drawing.Point (52, 4);
			this.lblPage.Name = "lblPage";
			this.lblPage.Size = new System.Drawing.Size (40, 18);
			//
			// cbSort
			//
			this.cbSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// The order of these items must match the sort constants that follow
			// UIList.SORT_ARRIVAL, because cbSort_SelectedIndexChanged adds the selected index to
			// that constant.
			this.cbSort.Items.AddRange (new object[] { "Arrival", "MAC", "RSSI", "SSID", "Channel" });
			this.cbSort.Location = new System.Drawing.Point (94, 0);
			this.cbSort.Name = "cbSort";
			this.cbSort.Size = new System.Drawing.Size (90, 24);
			this.cbSort.SelectedIndexChanged += new System.EventHandler (this.cbSort_SelectedIndexChanged);
			//
			// btnClear
			//
			this.btnClear.Location = new System.Drawing.Point (188, 0);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size (52, 24);
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler (this.btnClear_Click);
			//
			// lblDetails
			//
			this.lblDetails.BackColor = System.Drawing.Color.Navy;
			this.lblDetails.Location = new System.Drawing.Point (0, 26);
			this.lblDetails.Name = "lblDetails";
			this.lblDetails.Size = new System.Drawing.Size (240, 190);
			// It stays hidden until NewSMD fills it in.
			this.lblDetails.Visible = false;
			this.lblDetails.Click += new System.EventHandler (this.lblDetails_Click);
			//
			// MAC
			//
			this.BackColor = System.Drawing.Color.FromArgb (0, 0, 128);
			this.ForeColor = System.Drawing.Color.White;
			this.Controls.Add (this.btnBack);
			this.Controls.Add (this.btnForward);
			this.Controls.Add (this.lblPage);
			this.Controls.Add (this.cbSort);
			this.Controls.Add (this.btnClear);
			this.Controls.Add (this.lblDetails);
			this.Name = "MAC";
			this.Size = new System.Drawing.Size (240, 218);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Handles cleanup
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// components owns ChannelChangeTimer, so disposing it also stops the channel stepping.
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Hands a heard packet on to the list.
		/// </summary>
		public void NewData (PacketData pd)
		{
			this.List.NewData (pd);
			// The page count can grow with each new radio, so the label is refreshed on every
			// packet.
			ShowPage ();
		}

		/// <summary>
		/// Shows the YJ's answer to a security request until it is tapped.
		/// </summary>
		public void NewSMD (SingleMacData smd)
		{
			this.lblDetails.Text = "MAC: " + smd.strAddress[1] + "\nSSID: " + smd.strSSID + "\nManufacturer: " + smd.strManufacturer
				+ "\nType: " + smd.typestr + "\nChannel: " + smd.channel + "\nRSSI: " + smd.rssi + " dBm\nWEP: " + (smd.Wep ? "Yes" : "No")
				+ "\nRate: " + (smd.rate / 2.0) + " Mb/s";
			this.lblDetails.Visible = true;
		}

		private void List_Return (object sender, UIList.ReturnEventArgs e)
		{
			// The reply comes back as a 0x12 record, which BAG.ProcessRecord decodes into
			// BAG.SingleMAC.
			BAG.GetSecurity (e.Mac, e.Channel);
		}

		private void lblDetails_Click (object sender, System.EventArgs e)
		{
			this.lblDetails.Visible = false;
		}

		private void ChannelChangeTimer_Tick (object sender, System.EventArgs e)
		{
			// Cycles from 1 to 11 and back to 1. For example, 5 becomes 6, 11 becomes 1, and a
			// stray 0 also becomes 1.
			BAG.CurrentChannel = BAG.CurrentChannel % 11 + 1;
		}

		private void btnBack_Click (object sender, System.EventArgs e)
		{
			// Stops at page 1.
			if (this.List.CurrentPage > 1)
			{
				this.List.CurrentPage--;
			}
			ShowPage ();
		}

		private void btnForward_Click (object sender, System.EventArgs e)
		{
			// Stops at the last page the list reports.
			if (this.List.CurrentPage < this.List.Pages)
			{
				this.List.CurrentPage++;
			}
			ShowPage ();
		}

		private void cbSort_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			// For example, choosing "RSSI" (index 2) gives SORT_ARRIVAL + 2.
			this.List.Sort = (ushort)(UIList.SORT_ARRIVAL + this.cbSort.SelectedIndex);
		}

		private void btnClear_Click (object sender, System.EventArgs e)
		{
			this.List.Clear ();
			// After Clear, the old page number could be past the end of the list, so paging goes
			// back to the first page.
			this.List.CurrentPage = 1;
			ShowPage ();
		}

		/// <summary>
		/// Shows the page number and repaints the list.
		/// </summary>
		private void ShowPage ()
		{
			this.lblPage.Text = this.List.CurrentPage + "/" + this.List.Pages;
			// Repaints the list so the current page and sort order show at once.
			this.List.Invalidate ();
		}
	}
}
