using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{

	/// <summary>
	/// A paged list of heard MAC entries, five rows per page, drawn into an off-screen bitmap.
	/// Entries are keyed on strAddress[1]. Tapping a row raises Return with that entry's MAC,
	/// channel and SSID.
	/// </summary>
	public class UIList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Both are 1-based: page 1 shows entries 0 to 4. NewData recomputes Pages but does not
		/// move CurrentPage.
		/// </summary>
		public ushort Pages = 0x01;
		public ushort CurrentPage = 0x01;
		private List<PacketData> MacList = new List<PacketData>();
		private SolidBrush WhiteBrush = new SolidBrush(Color.White);
		private SolidBrush RedBrush = new System.Drawing.SolidBrush(Color.Red);
		private SolidBrush YellowBrush = new System.Drawing.SolidBrush(Color.Yellow);
		private SolidBrush GreenBrush = new System.Drawing.SolidBrush(Color.FromArgb(0, 255, 0));
		private SolidBrush GrayBrush = new System.Drawing.SolidBrush(Color.Gray);
		private Rectangle[] ItemRect = new Rectangle[5];

		private ushort _Sort = SORT_ARRIVAL;
		public const ushort SORT_ARRIVAL = 0x01;
		public const ushort SORT_MAC = 0x02;
		public const ushort SORT_RSSI = 0x03;
		public const ushort SORT_SSID = 0x04;
		public const ushort SORT_CHANNEL = 0x05;
		/// <summary>
		/// This off-screen buffer is reused by every paint. The background image drawn first wipes
		/// out the previous rows.
		/// </summary>
		private System.Drawing.Bitmap MemBmp = new System.Drawing.Bitmap(239, 215);

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Holds info for return to calling object who is presumably displaying the list 
		/// of APs in a modal form.
		/// </summary>
		public class ReturnEventArgs : System.EventArgs
		{
			private uint channel;
			private string ssid;
			private byte[] mac = new byte[6];

			public ReturnEventArgs (byte[] mac, uint channel, string ssid)
			{
				// Keeps the caller's array, not a copy. The byte[6] from the field initializer is
				// discarded.
				this.mac = mac;
				this.channel = channel;
				this.ssid = ssid;
			}

			public byte[] Mac
			{
				get { return this.mac; }
			}

			public uint Channel 
			{
				get { return this.channel; }
			}

			public string Ssid	
			{
				get { return this.ssid; }
			}
		}
		public delegate void ReturnEventHandler(object sender, ReturnEventArgs e);
		private ReturnEventHandler ReturnHandler;

		public event ReturnEventHandler Return
		{
			add
			{
				// Subscribing and unsubscribing are serialized on this instance's lock. Raising
				// the event in OnReturn does not take the lock.
				lock(this)
				{
					ReturnHandler += value;
				}
			}
			remove
			{
				lock(this)
				{
					ReturnHandler -= value;
				}
			}
		}

		protected virtual void OnReturn(ReturnEventArgs e)
		{
			this.ReturnHandler(this, e);
		}
		// ------------------------------------------------------------------
		public UIList(Control c)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Parent = c;
			for (int i = 0; i <= 4; i++)
			{
				ItemRect[i].X = 0;
				// Rows start at y 14 and repeat every 35 pixels with a height of 32, leaving a
				// 3-pixel gap; row 2 spans y 84 to 115. Paint uses the same 35-pixel step,
				// starting at 15.
				ItemRect[i].Y = 14 + i * 35;
				ItemRect[i].Width = 240;
				ItemRect[i].Height = 32;
			}
		}

		/// <summary>
		/// Handles cleanup
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				MemBmp.Dispose();
				WhiteBrush.Dispose();
				RedBrush.Dispose();
				YellowBrush.Dispose();
				GreenBrush.Dispose();
				GrayBrush.Dispose();
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIList));
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			// imageList1
			//
			this.imageList1.ImageSize = new System.Drawing.Size(238, 190);
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			//
			// timer1
			//
			this.timer1.Enabled = true;
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// UIList
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Navy;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "UIList";
			this.Size = new System.Drawing.Size(240, 190);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UIList_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UIList_MouseDown);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Add new MAC and its data to the list.
		/// </summary>
		/// <param name="mi">MAC data</param>
		/// <returns>Number of MACs in list</returns>
		public int NewData(PacketData mi)
		{
			// Works on a copy made by the PacketData constructor, so the caller's object is never
			// stored. Entries match on strAddress[1]. The loop does not stop at the first match,
			// so any duplicates would all be updated.
			PacketData nd = new PacketData(mi);
			bool NewMac = true;

			// See if this MAC already exists on the list. If so, update it with new info.
			foreach (PacketData p in MacList)
			{
															if (p.strAddress[1] == nd.strAddress[1])
															{
																															// Wow, this is cool! - We don't have to disable a timer or anything here
																															// because every time we get new data for the MAC it means it's alive! This seems
																															// so obvious now, but it never ocurred t to me before.

																															// New Packet is AP type. Update this flag
																															if (!p.Ap)
																															{
																																															// Only an entry not yet marked as AP takes the new
																																															// AP flag and channel; once an entry is an AP, its
																																															// channel stays fixed. A channel of 0 means unknown
																																															// and is replaced by BAG.CurrentChannel.
																																															p.Ap = nd.Ap;

																																															// If we don't know channel, update it with current channel
																																															if (nd.channel == 0)
																																															{
																																																															nd.channel = (byte)BAG.CurrentChannel;
																																															}
																																															p.channel = nd.channel;

																															}

																															// Only update RSSI for ones on current channel - none displayed otherwise
																															if (p.channel == BAG.CurrentChannel)
																															{
																																															p.rssi = nd.rssi;
																															}

																															// SSID change for AP only
																															if (nd.Ap)
																															{
																																															p.strSSID = nd.strSSID;
																															}

																															// Update time stamp
																															p.time = System.DateTime.Now;

																															// Set flag to avoid add to list since we did an update
																															NewMac = false;
															}
								} // end foreach

								// Add new info.
								if (NewMac)
								{
																// Set channel to what we know the current channel is.
																if (nd.channel == 0)
																{
																								nd.channel = (byte)BAG.CurrentChannel;
																}

																// If this packet information came from any channel but current one, do nothing.
																if (nd.channel == BAG.CurrentChannel)
																{
																								// Update time stamp - I thought we had gone past adding new data to the list so we
																								// just did this down below and before the sorts, but the since the current time does
																								// something funny to the sorts, we have to do this before any further processing.
																								nd.time = System.DateTime.Now;

																								// Check to see if packet is below some threshold rssi. If so, ignore it 
																								if (!BAG.FilterThreshold || nd.rssi > BAG.FilterRssiThreshold)
																								{
																																// Check to see if we are filtering on authentication. If so, only add if it matches what user wanted.
																																if (BAG.SecurityCheck)
																																{
																																								// To get here, rssi must be strictly above
																																								// FilterRssiThreshold when that filter is on. With
																																								// the security filter on, auth must also equal
																																								// SecurityShowInList: true keeps only authenticated
																																								// entries, false only unauthenticated ones.
																																								if (BAG.SecurityShowInList == nd.auth)
																																								{
																																																MacList.Add(nd);
																																								}
																																}
																																else // just accept whatever shows up
																																{
																																								MacList.Add(nd);
																																}
																}





								}

																// Update page count based on size of the list now
																// The list is built so the mac added will be the last element in list. Current list page always set to show last element
																// because we know it's the most recently arrived.
																Pages = (ushort)((this.MacList.Count - 1) / 5 + 1);

								}

								// Sort list according to user's liking
								SortList();

								// Return to caller
								return MacList.Count;
}

public void Clear()
{
this.MacList.Clear();
// This matches the page count NewData gives an empty list: (0 - 1) / 5 + 1 truncates to 1. For
// comparison, 11 entries give 10 / 5 + 1 = 3 pages.
Pages = 0x01;
this.Invalidate ();
}

public ushort Sort
{
get 
{
return _Sort;
}
set
{
_Sort = value;
SortList ();
}
}

public void SortList()
{
// Setting Sort re-sorts and repaints at once. SORT_ARRIVAL, or any value without a case, leaves
// the order as it is, and NewData appends new entries at the end.
switch (_Sort)
{
case SORT_MAC:
SortListByMAC();
break;
case SORT_RSSI:
SortListByRSSI();
break;
case SORT_SSID:
SortListBySSID();
break;
case SORT_CHANNEL:
SortListByChannel();
break;
}

this.Invalidate ();
}

private void SortListByMAC()
{
MacComparer c = new MacComparer ();
// List.Sort is not stable, so entries that compare equal may change places on each re-sort.
MacList.Sort (c);
}

private void SortListByRSSI()
{
RSSIComparer rc = new RSSIComparer ();
MacList.Sort (rc);
}

private void SortListBySSID()
{
SsidComparer rc = new SsidComparer ();
MacList.Sort (rc);
}

private void SortListByChannel()
{
ChannelComparer rc = new ChannelComparer ();
MacList.Sort (rc);
}

			public int Count()
			{
				return MacList.Count;
			}

			/// <summary>
			/// We have placed all response handlers as needed for mouse. OnPaintBackGround was specifically overridden to leave this 
			/// as an empty function so we won't get a screen-drawn event every time. It was annoying.
			/// </summary>
			/// <param name="pe">The event arguments</param>
			protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pe)
			{
			}

			private void UIList_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
															Graphics dc = Graphics.FromImage (MemBmp);
															dc.DrawImage (imageList1.Images[0],0,0);

															Brush pb;

															StringFormat sf = new StringFormat();
															sf.Alignment = StringAlignment.Center;
															sf.LineAlignment = StringAlignment.Center;

															Font FONT_7 = new Font (FontFamily.GenericSerif, 7, FontStyle.Regular);

															RectangleF r = new RectangleF();

															int [] mh = new int [4];
															mh[0] = 10;  // item number x
															mh[1] = 30;  // channel x
															mh[2] = 50;  // BSSID x
															mh[3] = 195; // RSSI

															int [] mv = new int [3];
															mv[0] = 15;   // BSSID y
															mv[1] = 25;   // SSID y
															mv[2] = 35;   // Manufacturer y

															// Page 2 starts at entry 5. Min stops at the end of
															// the list, so a last page may show fewer than five
															// rows, and an empty list draws only the background.
															ushort PageStart = (ushort)((CurrentPage - 1) * 5);

															for (ushort i = PageStart; i < System.Math.Min(PageStart + 5,MacList.Count); i++)
															{

																							// Use this color for text to show rssi
																							pb = PlotRSSI(MacList[i].rssi, mh[3], mv[2]-5,dc);

																							// Print item number in list - numbers only valid in a certain sequence - bring in from left
																							dc.DrawString((i+1).ToString(),FONT_7,pb,mh[0],mv[0]);

																							// If this is an Access Point, print AP below item number
																							if (MacList[i].Ap)
																							{
																																dc.DrawString("AP",FONT_7,pb,mh[0],mv[2], sf);
																							}

																							// Gray out the channel area if no channel info
																							if (MacList[i].channel == 0)
																							{
																																dc.FillRectangle(GrayBrush, 25, mv[0], 21,33);
																							}
																							dc.DrawString(MacList[i].channel.ToString(),FONT_7,pb,mh[1],mv[0]);

																							// If we don't have authentication data, display "UN" below channel number
																							if (!MacList[i].auth)
																							{
																																dc.DrawString("UN",FONT_7,pb,mh[1],mv[2]);
																							}

																							// Print MAC for current seed
																							dc.DrawString(MacList[i].strAddress[1],FONT_7,pb,mh[2],mv[0]);

																							// Print SSID for current AP
																							r.X = mh[2];
																							r.Y = mv[1];
																							r.Width = 150;
																							r.Height = 10;
																							dc.DrawString(MacList[i].strSSID,FONT_7,pb,r);

																							// Print manufacturer for this packet
																							r.X = mh[2];
																							r.Y = mv[2];
																							r.Width = 150;
																							r.Height = 10;
																							dc.DrawString(MacList[i].strManufacturer,FONT_7,pb,r);

																							// A noise value of -130 for the entry's channel
																							// counts as no reading, and only RSSI is shown.
																							// Otherwise SNR = rssi - noise; for example, -60 and
																							// -95 give 35. BAG.Noise is indexed by channel, so
																							// the channel must be within its bounds; channel 0
																							// uses slot 0.
																							if (BAG.Noise[MacList[i].channel] != -130)
																							{
																															int snr = MacList[i].rssi - BAG.Noise[MacList[i].channel];
																															dc.DrawString(MacList[i].rssi.ToString()+"  "+snr.ToString(),FONT_7,pb,mh[3],mv[0]);
																							}
																							else
																							{
																															dc.DrawString(MacList[i].rssi.ToString(),FONT_7,pb,mh[3],mv[0]);
																							}

																							// Next row
																							mv[0] += 35;
																							mv[1] += 35;
																							mv[2] += 35;

														}

														// Copies the finished buffer in one step. With
														// OnPaintBackground empty, this is the only drawing
														// that reaches the screen.
														e.Graphics.DrawImage (MemBmp,0,0);

														dc.Dispose ();
														sf.Dispose ();
														FONT_7.Dispose ();
}
		/// <summary>
		/// Default handler for mouse down event. Looks for hits in a UIList item rectangle. If a hit is found, play
		/// a sound and raise the Return event for the item.
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The mouse eventargs</param>
		private void UIList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
															// Search for any rectangle containing the mouse click and return index of the first rectangle 
															// found that does. See if the item that corresponds to the rectangle found was selected and if so, 
															// report it to the caller.
															int i = Normalize(new Point(e.X,e.Y));
															// Normalize returns a list index. Taps on empty rows
															// of a last page, in the gaps between rows, or above
															// the first row do nothing.
															if (i < MacList.Count && (i != -1))
															{
																							Sound.Play ("BAG.claves.wav");
																							OnReturn (new ReturnEventArgs(MacList[i].mac,MacList[i].channel,MacList[i].strSSID));
															}
}

		/// <summary>
		/// Use this to search the mouse click when received in UIList_MouseDown for a hit with one of the item rectangles. 
		/// </summary>
		/// <param name="p">The point to look for.</param>
		/// <returns>If found, the index to the rectangle that contains the point is returned. Otherwise, -1 is retuned.</returns>
		private int Normalize(Point p)
		{
															// On page 3, a tap in row 1 returns 11. Taps outside
															// the five rectangles, including the 3-pixel gaps,
															// return -1.
															ushort PageStart = (ushort)((CurrentPage - 1) * 5);

															for (int i = 0; i <= 4; i++)
															{
																							if (ItemRect[i].Contains(p))
																							{
																																							return PageStart + i;
																							}
															}
															return -1;
		}

		/// <summary>
		/// Plots the six-bar rssi level meter and also returns a color use used to print rssi value.
		/// </summary>
		/// <param name="rssi">The rssi value of the mac being plotted.</param>
		/// <param name="x">The x coord for the rssi bargraph</param>
		/// <param name="y">The y coord for the rssi bargraph</param>
		/// <param name="g">Pointer to device context</param>
		/// <returns></returns>
		private System.Drawing.Brush PlotRSSI(int rssi, int x, int y, Graphics g)
		{
															// Draws six bars, 2 pixels wide and 3 apart, with
															// heights 2 to 12 and bottoms at y + 14; each
															// threshold is strict. The text colour is green
															// above -50, yellow above -70, and white otherwise.
															// For example, -65 draws three bars in yellow, and
															// -90 or lower draws none.
															int colorflag = -1;
															
															if (rssi > -90)
															{
																							g.FillRectangle(RedBrush,x,y+12,2,2);
															}
															if (rssi > -80)
															{
																							g.FillRectangle(RedBrush,x+3,y+10,2,4);
															}
															if (rssi > -70)
															{
																							g.FillRectangle(YellowBrush,x+6,y+8,2,6);
																							colorflag = 1;
															}
															if (rssi > -60)
															{
																							g.FillRectangle(YellowBrush,x+9,y+6,2,8);
															}
															if (rssi > -50)
															{
																							g.FillRectangle(GreenBrush,x+12,y+4,2,10);
																							colorflag = 2;
															}
															if (rssi > -40)
															{
																							g.FillRectangle(GreenBrush,x+15,y+2,2,12);
															}
															switch (colorflag)
															{
															case 0x00:
																							return RedBrush;

															case 0x01:
																							return YellowBrush;

															case 0x02:
																							return GreenBrush;

															default:
																							return WhiteBrush;
															}

		}

		/// <summary>
		/// Plots the noise level from bottom up.
		/// </summary>
		/// <param name="sn">The noise values to plot</param>
		/// <param name="y">The vertical location to base the plotting from</param>
		private void PlotSN(int sn, int y, Graphics g)
		{
															// We plot noise independent of channel since we want to allow the AP's to measure and display
															// noise on all channels all the time for comparison to AP noise.
																											
															if (sn > 0)
															{
																							// Always draws at x 220 to 235, one bar for each 10
																							// above 0. For example, 25 gives three bars.
																							g.FillRectangle(RedBrush,220,y+12,2,2);
															}
															if (sn > 10)
															{
																							g.FillRectangle(RedBrush,223,y+10,2,4);
															}
															if (sn > 20)
															{
																							g.FillRectangle(YellowBrush,226,y+8,2,6);
															}
															if (sn > 30)
															{
																							g.FillRectangle(YellowBrush,229,y+6,2,8);
															}
															if (sn > 40)
															{
																							g.FillRectangle(GreenBrush,232,y+4,2,10);
															}
															if (sn > 50)
															{
																							g.FillRectangle(GreenBrush,235,y+2,2,12);
															}
		}

		/// <summary>
		/// This timer's function is to erase old mac params from list if user has set the inactivity filter to
		/// let us do that. Packet timestamps are initialized when added to the record and also updated whenever a new packet is heard
		/// from the mac.
		/// </summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The form's eventargs</param>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
															if (BAG.FilterInactivity)
															{
																							System.DateTime Now = System.DateTime.Now;
																							bool Deleted = false;
																							// Runs every 500 ms, and only while FilterInactivity
																							// is on, so threshold and security pruning also
																							// happen only then. The loop walks from the end so
																							// RemoveAt does not shift entries not yet visited.
																							// The else-if chain removes each entry at most once,
																							// because after RemoveAt, index i refers to a
																							// different entry.
																							for (int i = MacList.Count - 1; i >= 0; i--)
																							{
																															System.TimeSpan diff = Now.Subtract (MacList[i].time);
																															// Counts whole seconds, truncated: 10.9 s idle
																															// counts as 10. Removal needs more than
																															// FilterInactivityTime, so with a setting of 10, an
																															// entry goes after at least 11 s.
																															long TotalElapsedSeconds = diff.Ticks/TimeSpan.TicksPerSecond;
																															
																															// Delete item that has been idle too long
																															if (TotalElapsedSeconds > BAG.FilterInactivityTime)
																															{
																																							MacList.RemoveAt (i);											 
																																							Deleted = true;
																															}
																															else if (BAG.FilterThreshold && MacList[i].rssi < BAG.FilterRssiThreshold)
																															{
																																							// Pruning drops only rssi strictly below the
																																							// threshold, while NewData adds only rssi strictly
																																							// above it. An existing entry exactly at the
																																							// threshold stays, but a new one at that value is
																																							// never added.
																																							MacList.RemoveAt (i);											 
																																							Deleted = true;
																															}
																															else
																															{																																							
																																							// Applies the same rule as NewData, so entries added
																																							// before the security filter was turned on are
																																							// dropped too.
																																							if (BAG.SecurityCheck)
																																							{

																																															// User wants to see authenticated yet this one is not showing this in records, so delete it
																																															if (BAG.SecurityShowInList == true && MacList[i].auth == false) 
																																															{

																																																							MacList.RemoveAt (i);											 
																																																							Deleted = true;

																																															} else if (BAG.SecurityShowInList == false && MacList[i].auth == true) // If user wants to see unauthenticated
																																															{

																																																							MacList.RemoveAt (i);											 
																																																							Deleted = true;

																																															}										


																																							}
																															}

															}
															if (Deleted)
															{
																							this.Invalidate ();
															}
							} // if doing timer filter
}
}
}
