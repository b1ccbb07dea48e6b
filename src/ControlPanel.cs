using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BAG
{
												/// <summary>
												/// Implements the control panel architecture of the Beagle. This control handles 
												/// events and then places specific panels on the control depending on which buttons
												/// are pressed and what data is being transferred from the YJ.
												/// </summary>
												public class ControlPanel  :  System.Windows.Forms.UserControl
												{
																								/// <summary>
																								/// Matches NewData, so a record ID can be passed
																								/// through Control.Invoke and handled on the thread
																								/// that owns this control.
																								/// </summary>
																								public delegate void NewDataCallback(int type);

																								/// <summary>
																								/// Power control object
																								/// </summary>
																								private PowerCtrl																									pc;

																								/// <summary>
																								/// Spinner control object
																								/// </summary>
																								private	SpinnerCtrl																								sc;

																								/// <summary>
																								/// Tab menu control object
																								/// </summary>
																								private TabMenu																										tm;

																								/// <summary>
																								/// Log panel control object
																								/// </summary>
																								private LogPanel																									lp;

																								/// <summary>
																								/// Portal control object
																								/// </summary>
																								private	Portal																										p;

																								/// <summary>
																								/// Holds current choice made in tab menu
																								/// </summary>
																								private int																												CurrentChoice;

																								/// <summary>
																								/// MAC list control object
																								/// </summary>
																								private MAC																													ml;

																								/// <summary>
																								/// Spectrum control object
																								/// </summary>
																								private Spectrum																										sp;

																								/// <summary>
																								/// Authentication control object
																								/// </summary>
																								private Authorization																							au;

																								/// <summary>
																								/// GPS control object
																								/// </summary>
																								private GPS																														gps;

																								/// <summary>
																								/// System information control object
																								/// </summary>
																								private SystemInfo																								si;

																								/// <summary>
																								/// Power control object
																								/// </summary>
																								private Power																										pwr;

																								/// <summary>
																								/// Determines if ControlPanel app is still running
																								/// </summary>
																								private bool																											Running = true;

																								/// <summary>
																								/// Holds ID portion of last data bytes read
																								/// </summary>
																								private byte																											RecID;

																								/// <summary>
																								/// Collection of data bytes of last data read
																								/// </summary>
																								private byte[]																										RecData;

																								/// <summary>
																								/// Length of data bytes of last data read
																								/// </summary>
																								private uint																											RecLength;

																								/// <summary>
																								/// Watchdog counter used to terminate app if watchdog expires.
																								/// </summary>
																								private int																												WatchDogCount;

																								/// <summary>
																								/// Needed to create a control dynamically
																								/// </summary>
																								private System.ComponentModel.IContainer components;
																								private System.Windows.Forms.ImageList ilMacList;
																								private System.Windows.Forms.ImageList ilSpectrum;
																								private System.Windows.Forms.ImageList ilSystemInfo;
																								private System.Windows.Forms.ImageList ilGPS;
																								private System.Windows.Forms.ImageList ilPower;
																								/// <summary>
																								/// This timer is enabled in InitializeComponent with
																								/// a 1000 ms interval, so it starts counting as soon
																								/// as the panel is built. WatchDog_Tick turns it off
																								/// for good on its fourth tick.
																								/// </summary>
																								private System.Windows.Forms.Timer WatchDog;
																								private System.Windows.Forms.ImageList ilSecurity;

																								/// <summary>
																								/// Constructor
																								/// </summary>
																								/// <param name="c">Control to use as parent</param>
																								public ControlPanel(Control c)
																								{
																																// This line is required for Windows Forms Designer support.
																																InitializeComponent();

																																// Set appearance properties for control panel
																																this.Parent = c;
																																this.Enabled = true;
																																this.Visible = true;
																																this.Left = 0;
																																this.Top = 0;
																																// The designer size is 240 x 270. The tab menu, the
																																// spinner and power controls, and every sub-panel
																																// are placed in pixels for that 240-pixel width.
																																this.Dock = DockStyle.Fill;
																																this.Show ();
																																this.Focus ();

																																// Construct portal and add to control panel, but don't show.
																																p = new Portal ();
																																// The record handler is attached before any request
																																// is sent, so the reply to the firmware version
																																// request below reaches p_NewRecord.
																																p.NewRecord += new Portal.RecordEventHandler (this.p_NewRecord);
																																p.Parent = this;
																																// The portal is a child control kept hidden. It
																																// takes no screen space but is disposed along with
																																// this panel.
																																p.Visible = false;
																																p.Hide ();

																																// Set reference to this portal in BAG class
																																BAG.SetPortalReference (ref p);

																																// Wait for initial scan of available BAG communications ports to complete.
																																System.Threading.Thread.Sleep (2000);

																																// Start main chain of requests and responses between DT and YJ and update UI.  Need to get version first
																																// so we can proceed correctly to next request. Version call is written synchronously to ensure the 
																																// portal reads the version number before we go on so the initial yj configuration is correct. 
																																BAG.GetFirmwareVersion();
																																// This blocks the calling thread for one second, so
																																// the version reply can be processed before the tab
																																// menu is built.
																																System.Threading.Thread.Sleep (1000);

																																// Construct and add tab menu control to control panel
																																tm = new TabMenu (6);
																																tm.ItemChosen += new TabMenu.ChoiceEventHandler (this.tm_ItemChosen);
																																tm.Parent = this;
																																tm.Enabled = true;
																																tm.Visible = true;
																																tm.Left = 0;
																																tm.Top = 0;
																																// The menu is 52 pixels high. Every sub-panel in
																																// SetChoice is created at vertical offset 52, so it
																																// starts just below this strip.
																																tm.Height = 52;
																																tm.Width = 240;
																																tm.Show ();
																																tm.Focus ();

																																// Update tab panel in tab menu
																																tm.UpdateTab (0,"MAC Information",ilMacList, Color.FromArgb (0,0,128));
																																// The tab indices 0 to 5 are the choice values used
																																// by SetChoice and ClearChoice and tested in NewData
																																// (0 MAC list, 1 spectrum, 3 GPS). Reordering tabs
																																// means changing all three.
																																tm.UpdateTab (1,"Spectrum Analysis",ilSpectrum,Color.Green);
																																tm.UpdateTab (2,"Security",ilSecurity,Color.Silver);
																																tm.UpdateTab (3,"GPS",ilGPS,Color.Black,Color.FromArgb (0,224,128));
																																tm.UpdateTab (4,"System Information",ilSystemInfo,Color.White,Color.FromArgb (128,0,0));
																																tm.UpdateTab(5,"Power",ilPower,Color.Yellow,Color.FromArgb(228,128,64));

																																// Set initial tab in tab menu
																																tm.SetTab (0x00);

																																// Set choice flag to match
																																CurrentChoice = 0x00;

																																// Construct spinner control and add to control panel
																																sc = new SpinnerCtrl ();
																																sc.Parent = this;
																																sc.Enabled = true;
																																sc.Visible = true;
																																// The spinner at x 170 and the power control at x
																																// 205 sit over the right end of the 240-wide tab
																																// strip. They are added after the tab menu, so
																																// BringToFront keeps them above it.
																																sc.Left = 170;
																																sc.Top = 0;
																																sc.Show ();
																																sc.Focus ();
																																sc.BringToFront ();

																																// Construct power ctrl and add to control panel
																																pc = new PowerCtrl ();
																																pc.Parent = this;
																																pc.Enabled = true;
																																pc.Visible = true;
																																pc.Left = 205;
																																pc.Top = 0;
																																pc.Show ();
																																pc.Focus ();
																																pc.BringToFront ();

																																// Construct log panel
																																lp = new LogPanel (this,0,230);
																																// The log panel is built once and kept hidden.
																																// EnableLogPanel and DisableLogPanel only toggle it;
																																// they never recreate it.
																																lp.Enabled = false;
																																lp.Visible = false;
																								}

																								/// <summary>
																								/// Clears Running first, so p_NewRecord stops
																								/// marshalling updates to the screen. Then it
																								/// requests GPS power off and polls BAG.GPSPowerIsOff
																								/// every 250 ms. It gives up after four polls, about
																								/// one second, and returns whether or not the GPS
																								/// reported off.
																								/// </summary>
																								public void Stop()
																								{
																																// Set flag so no events will continue to process and disable the GPS
																																Running = false;
																																BAG.SetGPSPower (0x00,ref p);
																																int i = 0;
																																while (!BAG.GPSPowerIsOff)
																																{
																																								System.Threading.Thread.Sleep (250);
																																								i++;
																																								if (i == 4)
																																								{
																																																return;
																																								}
																																}
																								}

																								/// <summary>
																								/// Event handler that is called whenever the tab menu gets a response. This routine essentially 
																								/// tells us the new tab the user has chosen.
																								/// </summary>
																								/// <param name="sender">The sender of the event</param>
																								/// <param name="e">The form's eventargs</param>
																								private void tm_ItemChosen(object sender, TabMenu.ChoiceEventArgs e)
																								{
																																// Clear the last sub-control chosen and redisplay it's context range to the default
																																ClearChoice(CurrentChoice);

																																// Set up and display the sub-control
																																CurrentChoice = e.Choice;
																																// Each selection constructs a fresh sub-panel, so
																																// any state held by an earlier instance of that tab
																																// is lost.
																																SetChoice (CurrentChoice);
																								}


																								/// <summary>
																								/// The current sub-panel is disposed and rebuilt
																								/// rather than just repainted, so its state is reset
																								/// whenever the log panel is shown.
																								/// </summary>
																								public void EnableLogPanel ()
																								{
																																// Enable and show log panel
																																lp.Enabled = true;
																																lp.Visible = true;
																																lp.Show ();
																																lp.Focus ();

																																// Redraw since log panel goes on all sub-panels
																																ClearChoice(CurrentChoice);
																																SetChoice (CurrentChoice);
																								}

																								/// <summary>
																								/// As with EnableLogPanel, hiding the log panel
																								/// rebuilds the current sub-panel from scratch.
																								/// </summary>
																								public void DisableLogPanel ()
																								{
																																// Disable and hide log panel
																																lp.Enabled = false;
																																lp.Visible = false;

																																// Redraw since log panel goes on all sub-panels
																																ClearChoice(CurrentChoice);
																																SetChoice (CurrentChoice);
																								}

																								/// <summary>
																								/// Construct sub-panel and place on control panel. This is done when a sub-panel is chosen via the tab menu.
																								/// </summary>
																								/// <param name="choice">The sub-menu ID</param>
																								private void SetChoice (int choice)
																								{
																																// Sub-panels take this control as parent and start
																																// at y 52. System information reads
																																// BAG.FirmwareVersion and BAG.SerialNumber only when
																																// it is constructed, so it shows whatever had
																																// arrived when the tab was opened. Values outside 0
																																// to 5 create nothing.
																																switch (choice)
																																{
                                                  case 0x00:  // Mac list
                                                    ml = new MAC(this,52,0);
                                                    break;

																																case 0x01: // Spectrum analysis
																																								sp = new Spectrum (this,52,0x00,Color.Green);
																																								break;

																																case 0x02: // Security
																																								au = new Authorization (this,52,0x00,Color.Plum);
																																								break;

																																case 0x03: // GPS
																																								gps = new GPS (this,52,0x00);
																																								break;

																																case 0x04: // System info
																																								si = new SystemInfo (this,BAG.FirmwareVersion,BAG.SerialNumber);
																																								break;

																																case 0x05: // Power
																																								pwr = new Power (this);
																																								break;

																																}
																								}

																								/// <summary>
																								/// Remove sub-panel from control panel. This is done when a new sub-panel is chosen via the tab menu.
																								/// </summary>
																								/// <param name="choice">The sub-menu ID</param>
																								private void ClearChoice (int choice)
																								{
																																// Garbage collector will handle memory here since there are no
																																// direct references to the controls we are disposing here;
																																switch (choice)
																																{
                                  // The field keeps pointing at the disposed panel until SetChoice
                                  // replaces it. The null test only covers a tab that was never
                                  // opened.
                                  case 0x00:
                                    if (ml != null)
																																		{
																																		// The MAC panel's channel-change timer is stopped
																																		// explicitly before Dispose, so it does not keep
																																		// ticking for a panel that is gone.
																																		ml.ChannelChangeTimer.Enabled = false;
                                    ml.Dispose();
																																		}
                                    break;

																																case 0x01:
																																								if (sp != null)
																																								{
																																																sp.Dispose();
																																								}
																																								break;

																																case 0x02:
																																								if (au != null)
																																								{
																																																au.Dispose();
																																								}
																																								break;

																																case 0x03:
																																								if (gps != null)
																																								{
																																																gps.Dispose();
																																								}
																																								break;

																																case 0x04:
																																								if (si != null)
																																								{
																																																si.Dispose ();
																																								}
																																								break;

																																case 0x05:
																																								if (pwr != null)
																																								{
																																																pwr.Dispose ();
																																								}
																																								break;
																																}
																								}

																								/// <summary>
																								/// Event handler that is called whenever the portal gets data from the YJ. This routine will call the BAG.ProcessRecord() method
																								/// and will process the data (if any is returned). It will then call a worker thread to update the screen, simply redraw it, 
																								/// or start a scan, depending upon the result. Data is placed in static class members of the BAG class.
																								/// </summary>
																								/// <param name="sender">The sender of the event</param>
																								/// <param name="e">The form's eventargs</param>
																								private void p_NewRecord(object sender, Portal.RecordEventArgs e)
																								{
																																// Process the response from YJ and retrieve data (if any) from YJ
																																int retval;
																																// ProcessRecord returns -1 for a bad record. In that
																																// case nothing is stored, no follow-up request is
																																// sent and the screen is not updated.
																																retval = BAG.ProcessRecord (e.ID,e.Data,e.Length);

																																// If the record returned from YJ was bad, stop here.
																																if (retval == -1)
																																{
																																								return;
																																}		
			
																																// Store Record ID in a Control Panel member for logging if need be in NewData()
																																RecID = (byte)e.ID;

																																// Store Record Data in a Control Panel member for logging if need be in NewData()
																																RecData = e.Data;

																																// Store Record Length in a Control Panel member for logging if need be in NewData()
																																RecLength = e.Length;

																																// Continue with the chain of events started initially on startup.
																																switch (e.ID)
																																{
																																// Each reply triggers the next start-up request.
																																// Version (0x01) leads to the serial number, the
																																// serial number (0x02) to GPS power on, and a GPS
																																// power reply (0x03) whose first byte is 0x03 to
																																// scan-data setup. Every MAC band data record (0x09)
																																// requests the next one, so band data keeps flowing
																																// as long as replies arrive.
																																case 0x01: // firmware version
																																								BAG.GetSerialNumber (ref p);
																																								break;

																																case 0x02: // serial number
																																								BAG.SetGPSPower (0x01,ref p);
																																								break;
																																case 0x03: // GPS Power on
																																								// This reads the first data byte, so a 0x03 record
																																								// must carry at least one byte of data.
																																								if (e.Data[0] == 0x03)
																																								{
																																																BAG.InitializeScanData();
																																								}
																																								break;
																																case 0x09: // MAC band data
																																								BAG.GetBandData (ref p);
																																								break;
																																case 0x10: // GPS data
																																								break;
																																default:
																																								break;
																																}
																																
																																// Calling this here is critical. Doing this is what causes the
																																// screen to get updated fast and give us that nice smooth feeling
																																// when we call OnPaint.
																																if (Running)
																																{
																																								// Invoke runs NewData on the thread that owns this
																																								// control and blocks until it returns. NewData then
																																								// reads the Rec fields set above for this record.
																																								// This step is skipped once Stop has cleared
																																								// Running.
																																								NewDataCallback callback = new NewDataCallback (this.NewData);
																																								object[] parms = new object [1];
																																								parms [0] = e.ID;
																																								this.Invoke (callback,parms); 
																																}
																								}

																								/// <summary>
																								/// Event handler that is called whenever new data is obtained from the YJ and control is passed to the control panel. 
																								/// This essentially first looks to see if logging is enabled and if so, saves the results. With results in hand, we 
																								/// process write the results to the display according to type and then redraw the screen.
																								/// </summary>
																								/// <param name="type">The type of data that was received from YJ and should be pulled from the BAG class.</param>
																								private void NewData(int type)
																								{
																																// Each update reaches its panel only when that tab
																																// is current and its panel exists. Records for other
																																// tabs are not buffered for display, though they are
																																// still logged below. Both 0x11 and 0x12 go to the
																																// MAC list panel.
																																switch (type)
																																			{
																																			case 0x10: // Update GPS info
																																								if (CurrentChoice == 3 && gps != null)
																																								{
																																																gps.Update (BAG.ThisGPS);
																																								}
																																								break;
																																			case 0x11: // Update data information
																																								if (CurrentChoice == 0 && ml != null)
																																								{
																																																ml.NewData (BAG.ThisMAC);
																																								}
																																								break;
																																			case 0x12: // Security request
																												if (CurrentChoice == 0 && ml != null)
																												{
                                            ml.NewSMD (BAG.SingleMAC);
																												}
                                    break;
																																			case 0x13: // Spectrum data
																																								if (CurrentChoice == 1 && sp != null)
																																								{
																																																sp.Update(BAG.SpecData);
																																								}
																																								break;
																																			default:
																																								break;
																																			}
																																
																																// This writes the the record to the log file if logging is enabled as toggled via the tab menu.
																																if (lp.Logging)
																																{
																																								// Logs the ID, data and length stored by
																																								// p_NewRecord, whichever tab is current.
																																								lp.Log (RecID,RecData,RecLength);
																																}
																																
																																// Refresh everything on screen.
																																this.Invalidate ();
																								}

																								/// <summary>
																								/// Handles toolbar button clicks; no action is taken.
																								/// </summary>
																								/// <param name="sender">The sender of the event</param>
																								/// <param name="e">The form's eventargs</param>
																								private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
																								{
																																
																								}

																								/// <summary>
																								/// Watchdog serves mainly to make sure we have a receptive YJ attached. If we reach the third watchdog event without
																								/// having achieved a response from YJ, the app exits. Timer should  have been disabled by now.
																								/// </summary>
																								/// <param name="sender">The sender of the event</param>
																								/// <param name="e">The form's eventargs</param>
																								private void WatchDog_Tick(object sender, System.EventArgs e)
																								{
																																// See if we have waited long enough (after calling portal initially
																																// to check the firmware version to see if the hardware is connecteds).
																																if (this.WatchDogCount == 3)
																																{
																																								// The timer is stopped before the check, so this
																																								// branch runs only once. If BAG.ItsAlive is set by
																																								// then, the app simply carries on.
																																								WatchDog.Enabled = false;

																																								// See if we know YJ is connected - if not, exit.
																																								if (!BAG.ItsAlive)
																																								{
																																																// The portal is shut down before the message box,
																																																// which blocks until dismissed. After that the
																																																// application exits.
																																																p.Close ();
																																																MessageBox.Show ("Cannot connect to the hardware. Battery may not be charged. A/C plug may be disconnected. iPAQ may need a soft reset to free connection. Communications cable may not be connected.","Cannot Connect To YJBAG!");
																																																Application.Exit ();
																																																return;
																																								}
																								} 
																																else 
																																{
																																								// Counts ticks 1 to 3. At 1000 ms each, the check
																																								// above runs on the fourth tick, roughly four
																																								// seconds after ticking begins.
																																								this.WatchDogCount++;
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
																																}
																																base.Dispose (disposing);
																								}

																								/// <summary>
																								/// Required method to construct designer.
																								/// </summary>
																								private void InitializeComponent()
																								{
																																System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlPanel));
																																this.components = new System.ComponentModel.Container();
																																this.ilMacList = new System.Windows.Forms.ImageList();
																																this.ilSpectrum = new System.Windows.Forms.ImageList();
																																this.ilSystemInfo = new System.Windows.Forms.ImageList();
																																this.ilGPS = new System.Windows.Forms.ImageList();
																																this.ilPower = new System.Windows.Forms.ImageList();
																																this.WatchDog = new System.Windows.Forms.Timer(this.components);
																																this.ilSecurity = new System.Windows.Forms.ImageList();
																																this.SuspendLayout();
																																//
																																// ilMacList
																																//
																																this.ilMacList.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilMacList.Images.Clear();
																																this.ilMacList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
																																this.ilMacList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
																																this.ilMacList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
																																this.ilMacList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
																																this.ilMacList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
																																//
																																// ilSpectrum
																																//
																																this.ilSpectrum.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilSpectrum.Images.Clear();
																																this.ilSpectrum.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
																																this.ilSpectrum.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
																																this.ilSpectrum.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
																																this.ilSpectrum.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
																																this.ilSpectrum.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
																																//
																																// ilSystemInfo
																																//
																																this.ilSystemInfo.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilSystemInfo.Images.Clear();
																																this.ilSystemInfo.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
																																this.ilSystemInfo.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
																																this.ilSystemInfo.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
																																this.ilSystemInfo.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
																																this.ilSystemInfo.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
																																//
																																// ilGPS
																																//
																																this.ilGPS.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilGPS.Images.Clear();
																																this.ilGPS.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
																																this.ilGPS.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
																																this.ilGPS.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
																																this.ilGPS.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
																																this.ilGPS.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
																																//
																																// ilPower
																																//
																																this.ilPower.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilPower.Images.Clear();
																																this.ilPower.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
																																this.ilPower.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
																																this.ilPower.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
																																this.ilPower.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
																																this.ilPower.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
																																//
																																// WatchDog
																																//
																																this.WatchDog.Enabled = true;
																																this.WatchDog.Interval = 1000;
																																this.WatchDog.Tick += new System.EventHandler(this.WatchDog_Tick);
																																//
																																// ilSecurity
																																//
																																this.ilSecurity.ImageSize = new System.Drawing.Size(32, 32);
																																this.ilSecurity.Images.Clear();
																																this.ilSecurity.Images.Add(((System.Drawing.Image)(resources.GetObject("resource25"))));
																																this.ilSecurity.Images.Add(((System.Drawing.Image)(resources.GetObject("resource26"))));
																																this.ilSecurity.Images.Add(((System.Drawing.Image)(resources.GetObject("resource27"))));
																																this.ilSecurity.Images.Add(((System.Drawing.Image)(resources.GetObject("resource28"))));
																																this.ilSecurity.Images.Add(((System.Drawing.Image)(resources.GetObject("resource29"))));
																																//
																																// ControlPanel
																																//
																																this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
																																this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
																																this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(0)));
																																this.ForeColor = System.Drawing.Color.Red;
																																this.Name = "ControlPanel";
																																this.Size = new System.Drawing.Size(240, 270);
																																this.ResumeLayout(false);

																								}
												}
}
