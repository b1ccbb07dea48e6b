/*
 * Runs the program end to end against the device process that Harness starts. Each test gets a
 * fresh MainForm from Harness.Start and drives it through tab-menu items, private fields read by
 * reflection and protected handlers. It then checks both the form's state and the request lines
 * the device printed. Waiting always goes through Harness.Until, which pumps the message loop, so
 * timers and record handlers keep running while a test waits. Shut closes the form and waits for
 * the device to report the client gone, so the next Start finds the device free.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace BAG.Tests
{
	/// <summary>
	/// Each job from the program's start on the stand-in and its example scene (stubs/scene.txt).
	/// </summary>
	[TestFixture]
	public class JobTests
	{
		/// <summary>
		/// Form under test, created anew for each test; every helper searches its cp control tree.
		/// </summary>
		private MainForm f;

		[SetUp]
		public void Open ()
		{
			this.f = Harness.Start ();
		}

		[TearDown]
		public void Shut ()
		{
			Harness.Close (this.f);
		}

		private UIList List ()
		{
			return Harness.Find<UIList> (this.f.cp);
		}

		private List<PacketData> Radios ()
		{
			// Reads UIList's private MacList by reflection; the sort, filter and lookup assertions
			// inspect this list directly.
			return (List<PacketData>)Harness.Field (List (), "MacList");
		}

		/// <summary>
		/// Sets the Security tab's controls as a user would, then goes back to the MAC list.
		/// </summary>
		private void Filter (string box, string number, int value)
		{
			// Tab 2 is the Security tab. number names an up-down field and is skipped when null,
			// because the security filter has only a checkbox.
			Harness.Choose (this.f, 2);
			Authorization au = Harness.Find<Authorization> (this.f.cp);
			if (number != null)
			{
				((NumericUpDown)Harness.Field (au, number)).Value = value;
			}
			((CheckBox)Harness.Field (au, box)).Checked = true;
			// Going back to tab 0 brings back the MAC panel, whose list the calling test then
			// watches.
			Harness.Choose (this.f, 0);
		}

		[Test]
		public void StartChainsRequestsAndShowsMacPanel ()
		{
			// Three band requests show the chain has run past its start. The order check then
			// needs version, serial, GPS-on and band requests in that order, each found by its
			// first occurrence in the output.
			Assert.IsTrue (Harness.Until (() => Harness.Count ("request 09") >= 3, 8000));
			string seen = Harness.Seen ();
			int version = seen.IndexOf ("request 01"), serial = seen.IndexOf ("request 02");
			int gps = seen.IndexOf ("request 03 01"), band = seen.IndexOf ("request 09");
			Assert.IsTrue (version >= 0 && version < serial && serial < gps && gps < band, seen);
			Assert.AreEqual ("1.2", BAG.FirmwareVersion);
			Assert.AreEqual ("00417", BAG.SerialNumber);
			Assert.IsTrue (BAG.ItsAlive);
			// BAG.Noise holds shorts, so the expected value must be a short for Contains to match.
			Assert.Contains ((short)-95, BAG.Noise);
			TabMenu tm = Harness.Find<TabMenu> (this.f.cp);
			Assert.AreEqual ("MAC Information", ((string[])Harness.Field (tm, "Titles"))[(int)Harness.Field (tm, "Current")]);
			Assert.IsNotNull (Harness.Find<MAC> (this.f.cp));
		}

		[Test]
		public void EachTabShowsItsOwnPanel ()
		{
			Type[] panels = { typeof (MAC), typeof (Spectrum), typeof (Authorization), typeof (GPS), typeof (SystemInfo), typeof (Power) };
			// Tabs are walked from 5 down to 0. After each choice, exactly one control of that
			// tab's panel type, and none of the other five types, may sit directly in cp.
			for (int tab = 5; tab >= 0; tab--)
			{
				Harness.Choose (this.f, tab);
				foreach (Type t in panels)
				{
					int n = 0;
					foreach (Control c in this.f.cp.Controls)
					{
						n += c.GetType () == t ? 1 : 0;
					}
					Assert.AreEqual (t == panels[tab] ? 1 : 0, n, t.Name + " on tab " + tab);
				}
			}
		}

		[Test]
		public void LogItemShowsPanelThatLogsEveryRecord ()
		{
			// Six tab items are inserted ahead of the separator at index 6, so index 7 is the Log
			// item; choosing it a second time hides the panel again.
			Harness.Choose (this.f, 7);
			LogPanel lp = Harness.Find<LogPanel> (this.f.cp);
			Assert.IsTrue (lp.Visible);
			lp.LogFile = Path.GetTempFileName ();
			Harness.Find<CheckBox> (lp).Checked = true;
			Harness.Until (() => false, 1500);
			string[] lines = File.ReadAllLines (lp.LogFile);
			Assert.Greater (lines.Length, 4);
			// The last line must be a timestamp followed by either a band reply (record 09, length
			// 2, channel 1 to 11, noise byte A1, which is -95 as a signed byte) or a record 10 to
			// 13 with its length and hex bytes.
			StringAssert.IsMatch (@"^\d\d:\d\d:\d\d\.\d{3} (09 2 0[1-9A-B] A1|1[0-3] \d+ [0-9A-F ]+)$", lines[lines.Length - 1]);
			File.Delete (lp.LogFile);
			Harness.Choose (this.f, 7);
			Assert.IsFalse (lp.Visible);
		}

		[Test]
		public void PowerButtonClosesAndTurnsGpsOff ()
		{
			Assert.IsTrue (Harness.Until (() => Harness.Seen ().Contains ("request 03 01"), 5000));
			// OnClick is protected, so it is invoked by reflection. The form must be disposed at
			// once, and the device then sees a GPS-off request.
			Harness.Call (Harness.Find<PowerCtrl> (this.f.cp), "OnClick", EventArgs.Empty);
			Assert.IsTrue (this.f.IsDisposed);
			Assert.IsTrue (Harness.Until (() => Harness.Seen ().Contains ("request 03 00"), 2000));
		}

		[Test]
		public void MacListFillsWithEachRadioOnce ()
		{
			// Seven distinct radios are expected; the extra second of waiting checks that hearing
			// the same radios again does not grow the list.
			Assert.IsTrue (Harness.Until (() => List ().Count () == 7, 20000));
			Harness.Until (() => false, 1000);
			Assert.AreEqual (7, List ().Count ());
			PacketData home = Radios ().Find (p => p.strAddress[1] == "00-0C-41-12-34-56");
			Assert.IsTrue (home.Ap && home.auth);
			Assert.AreEqual (6, home.channel);
			Assert.AreEqual ("Home Office", home.strSSID);
			Assert.AreEqual ("Cisco-Linksys, LLC", home.strManufacturer);
			Assert.IsFalse (Radios ().Find (p => p.strAddress[1] == "00-09-5B-21-43-65").auth);
			Assert.IsFalse (Radios ().Find (p => p.strAddress[1] == "00-40-96-AA-BB-CC").Ap);
			// Noise is indexed by channel number.
			Assert.AreEqual (-95, BAG.Noise[6]);
		}

		[Test]
		public void PagingSortingAndClear ()
		{
			Assert.IsTrue (Harness.Until (() => List ().Count () >= 6, 20000));
			MAC ml = Harness.Find<MAC> (this.f.cp);
			UIList list = List ();
			((Button)Harness.Field (ml, "btnForward")).PerformClick ();
			((Button)Harness.Field (ml, "btnForward")).PerformClick ();
			Assert.AreEqual (2, list.CurrentPage);
			// Each comparison matches one cbSort entry from index 1 on: address ascending,
			// strongest RSSI first, SSID ascending, channel ascending. Neighbouring entries must
			// never compare above 0.
			Comparison<PacketData>[] keys = {
				(a, b) => string.CompareOrdinal (a.strAddress[1], b.strAddress[1]),
				(a, b) => b.rssi - a.rssi,
				(a, b) => string.CompareOrdinal (a.strSSID, b.strSSID),
				(a, b) => a.channel - b.channel };
			for (int k = 0; k < keys.Length; k++)
			{
				((ComboBox)Harness.Field (ml, "cbSort")).SelectedIndex = k + 1;
				List<PacketData> radios = Radios ();
				for (int i = 1; i < radios.Count; i++)
				{
					Assert.LessOrEqual (keys[k] (radios[i - 1], radios[i]), 0, "sort " + (k + 1));
				}
			}
			((Button)Harness.Field (ml, "btnClear")).PerformClick ();
			// Clear empties the list and also resets paging to page 1.
			Assert.AreEqual (0, list.Count ());
			Assert.AreEqual (1, list.CurrentPage);
		}

		[Test]
		public void TapShowsSecurityDetails ()
		{
			Assert.IsTrue (Harness.Until (() => List ().Count () > 0, 10000));
			Label details = (Label)Harness.Field (Harness.Find<MAC> (this.f.cp), "lblDetails");
			string address = Radios ()[0].strAddress[1];
			// OnMouseDown is protected. A press at (100, 20) is expected to hit the first row,
			// which sends a 12 request for that radio's address and fills the details label.
			Harness.Call (List (), "OnMouseDown", new MouseEventArgs (MouseButtons.Left, 1, 100, 20, 0));
			Assert.IsTrue (Harness.Until (() => details.Visible, 3000));
			StringAssert.Contains ("request 12 " + address, Harness.Seen ());
			StringAssert.Contains ("MAC: " + address, details.Text);
			Harness.Call (details, "OnClick", EventArgs.Empty);
			Assert.IsFalse (details.Visible);
			List ().Clear ();
			// After the list is cleared the same press hits no row, so the total number of 12
			// requests must stay at one.
			Harness.Call (List (), "OnMouseDown", new MouseEventArgs (MouseButtons.Left, 1, 100, 20, 0));
			Harness.Until (() => false, 600);
			Assert.AreEqual (1, Harness.Count ("request 12"));
		}

		[Test]
		public void SpectrumBarsRiseAtTheRadiosChannels ()
		{
			Harness.Choose (this.f, 1);
			Spectrum sp = Harness.Find<Spectrum> (this.f.cp);
			Assert.IsTrue (Harness.Until (() => Harness.Seen ().Contains ("request 09"), 8000));
			Harness.Until (() => false, 600);
			Bitmap bmp = new Bitmap (sp.Width, sp.Height);
			sp.DrawToBitmap (bmp, new Rectangle (0, 0, sp.Width, sp.Height));
			Func<int, int> top = mhz => {
				int y = 0;
				// Scans down the column at x = 28 + 2.5 px per MHz + 1 until the first green
				// pixel, so a smaller y means a taller bar. For example, 2437 MHz gives (int)(28 +
				// 92.5 + 1) = 121. Without green, the scan stops at 178.
				while (y < 178 && bmp.GetPixel ((int)(28 + (mhz - 2400) * 2.5 + 1), y).ToArgb () != Color.Green.ToArgb ())
				{
					y++;
				}
				return y;
			};
			// channel 1 (-48 dBm) over channel 6 (-55) over channel 11 (-72) over the noise between them
			Assert.Less (top (2412), top (2437));
			Assert.Less (top (2437), top (2462));
			Assert.Less (top (2462), top (2425));
		}

		[Test]
		public void GpsShowsScenePositionAndMovingTime ()
		{
			Harness.Choose (this.f, 3);
			Label fix = (Label)Harness.Field (Harness.Find<GPS> (this.f.cp), "lblFix");
			// The position comes from the GGA fix that the device sends once a second after GPS is
			// switched on.
			Assert.IsTrue (Harness.Until (() => fix.Text.Contains ("Latitude: 48.11730"), 8000), fix.Text);
			StringAssert.Contains ("Longitude: 11.51667", fix.Text);
			StringAssert.Contains ("Altitude: 545.4 m", fix.Text);
			StringAssert.Contains ("Satellites: 7", fix.Text);
			string first = fix.Text;
			// The fix carries the device clock's UTC seconds, so the text must change within 2.5
			// s.
			Assert.IsTrue (Harness.Until (() => fix.Text != first, 2500));
		}

		[Test]
		public void SystemInfoShowsVersionAndSerial ()
		{
			// Waits until the serial number is known and the GPS request has gone out, so the
			// panel created on tab 4 is built with both values.
			Assert.IsTrue (Harness.Until (() => BAG.SerialNumber == "00417" && Harness.Seen ().Contains ("request 03"), 5000));
			Harness.Choose (this.f, 4);
			string text = ((Label)Harness.Field (Harness.Find<SystemInfo> (this.f.cp), "lblInfo")).Text;
			StringAssert.Contains ("1.2", text);
			StringAssert.Contains ("00417", text);
		}

		[Test]
		public void SecurityFilterKeepsOnlyWepRadios ()
		{
			Filter ("cbSecurity", null, 0);
			// The scene is expected to hold exactly three WEP radios; every radio kept must have
			// auth set.
			Assert.IsTrue (Harness.Until (() => List ().Count () == 3, 20000));
			Assert.IsTrue (Radios ().TrueForAll (p => p.auth));
		}

		[Test]
		public void RssiThresholdKeepsOnlyStrongerRadios ()
		{
			Filter ("cbThreshold", "nudThreshold", -65);
			Assert.IsTrue (Harness.Until (() => List ().Count () == 3, 20000));
			Assert.IsTrue (Radios ().TrueForAll (p => p.rssi > -65));
		}

		[Test]
		public void InactiveRadiosLeaveTheList ()
		{
			Filter ("cbInactivity", "nudInactivity", 2);
			int most = 0;
			// most keeps the largest count seen so far. The test passes only once the list shrinks
			// below that count, meaning some radio was dropped after 2 s of silence.
			Assert.IsTrue (Harness.Until (() => (most = Math.Max (most, List ().Count ())) > List ().Count (), 20000));
		}

		[Test]
		public void PowerTabSwitchesGpsFixes ()
		{
			// ThisGPS is compared by reference. While power is off, no new fix object may replace
			// it for 2.5 s; after power returns, a new one must arrive.
			Assert.IsTrue (Harness.Until (() => BAG.ThisGPS != null && !BAG.GPSPowerIsOff, 8000));
			Harness.Choose (this.f, 5);
			CheckBox gps = Harness.Find<CheckBox> (Harness.Find<Power> (this.f.cp));
			gps.Checked = false;
			Assert.IsTrue (Harness.Until (() => BAG.GPSPowerIsOff, 3000));
			GPSData last = BAG.ThisGPS;
			Harness.Until (() => false, 2500);
			Assert.AreSame (last, BAG.ThisGPS);
			gps.Checked = true;
			Assert.IsTrue (Harness.Until (() => BAG.ThisGPS != last, 3000));
		}
	}
}
