/*
 * Checks record decoding and list rules without the form. Records built here go straight to
 * BAG.ProcessRecord, and the resulting BAG.ThisMAC is fed to a UIList made on a bare Control. The
 * tests share BAG's static state, so List resets the filters and current channel first, and the
 * filter test restores SecurityShowInList at its end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace BAG.Tests
{
	/// <summary>
	/// The rules the jobs rest on: record decoding in BAG.ProcessRecord, and the list's rules and
	/// filters in UIList.
	/// </summary>
	[TestFixture]
	public class RuleTests
	{
		/// <summary>
		/// A MAC record as the YJ sends it (address 2 is the sender).
		/// </summary>
		private static byte[] MacRecord (int channel, int rssi, int fc, int cap, string address, string ssid)
		{
			// Follows the device's MAC record layout: channel at 0, signed RSSI at 1, frame
			// control and capability little-endian at 4 and 6, sender address at 16, SSID length
			// at 28 and the SSID from 29. Every other byte stays zero.
			byte[] d = new byte[29 + ssid.Length];
			d[0] = (byte)channel;
			d[1] = (byte)(sbyte)rssi;
			d[4] = (byte)fc;
			d[5] = (byte)(fc >> 8);
			d[6] = (byte)cap;
			d[7] = (byte)(cap >> 8);
			string[] octets = address.Split ('-');
			for (int i = 0; i < 6; i++)
			{
				d[16 + i] = Convert.ToByte (octets[i], 16);
			}
			d[28] = (byte)ssid.Length;
			Encoding.ASCII.GetBytes (ssid).CopyTo (d, 29);
			return d;
		}

		private static PacketData Heard (int channel, int rssi, int fc, int cap, string address)
		{
			byte[] d = MacRecord (channel, rssi, fc, cap, address, "");
			BAG.ProcessRecord (0x11, d, (uint)d.Length);
			// ProcessRecord leaves the decoded packet in BAG.ThisMAC, which becomes the helper's
			// result.
			return BAG.ThisMAC;
		}

		private static UIList List ()
		{
			BAG.FilterThreshold = BAG.FilterInactivity = BAG.SecurityCheck = false;
			BAG.CurrentChannel = 6;
			// Channel 6 is made current, so records from other channels can be checked for
			// rejection.
			return new UIList (new Control ());
		}

		[Test]
		public void MacRecordsDecodeWithManufacturer ()
		{
			// Frame control 0x0080 with capability 0x0011 is what the device sends for a WEP
			// access point. The same with 0x0001 is an open one, so auth must follow the 0x0010
			// capability bit.
			byte[] d = MacRecord (6, -55, 0x0080, 0x0011, "00-0C-41-12-34-56", "Home Office");
			Assert.AreEqual (0x11, BAG.ProcessRecord (0x11, d, (uint)d.Length));
			PacketData ap = BAG.ThisMAC;
			Assert.IsTrue (ap.Ap && ap.auth, "privacy bit survives frame control");
			Assert.AreEqual ("Home Office", ap.strSSID);
			Assert.AreEqual (6, ap.channel);
			Assert.AreEqual (-55, ap.rssi);
			Assert.AreEqual ("00-0C-41-12-34-56", ap.strAddress[1]);
			Assert.AreEqual ("Cisco-Linksys, LLC", ap.strManufacturer);
			PacketData sta = Heard (0, -70, 0x4008, 0x0000, "00-40-96-AA-BB-CC");
			Assert.AreNotSame (ap, sta);
			Assert.IsTrue (!sta.Ap && sta.auth, "protected bit");
			Assert.AreEqual (0, sta.channel);
			Assert.AreEqual ("Cisco Systems, Inc", sta.strManufacturer);
			Assert.IsFalse (Heard (1, -48, 0x0080, 0x0001, "00-09-5B-21-43-65").auth);
		}

		[Test]
		public void GgaGivesDecimalDegreesSouthAndWestNegative ()
		{
			// 4807.038 S is 48 + 7.038/60 = 48.1173 degrees, negated for south. 01131.000 W is 11
			// + 31/60 = 11.516667 degrees, negated for west.
			byte[] d = Encoding.ASCII.GetBytes ("$GPGGA,123519.00,4807.038,S,01131.000,W,1,08,0.9,545.4,M,46.9,M,,*47");
			BAG.ProcessRecord (0x10, d, (uint)d.Length);
			Assert.AreEqual ("12:35:19", BAG.ThisGPS.Time);
			Assert.AreEqual (-48.1173, BAG.ThisGPS.Latitude, 1e-6);
			Assert.AreEqual (-11.516667, BAG.ThisGPS.Longitude, 1e-6);
			Assert.AreEqual (545.4, BAG.ThisGPS.Altitude, 1e-6);
			Assert.AreEqual (8, BAG.ThisGPS.Satellites);
		}

		[Test]
		public void BadRecordsStoreNothing ()
		{
			Portal none = null;
			BAG.SetPortalReference (ref none);
			PacketData mac = BAG.ThisMAC;
			sbyte[] spec = BAG.SpecData;
			byte[] ssidCut = MacRecord (6, -55, 0x0080, 0x0011, "00-0C-41-12-34-56", "Home Office");
			// An unknown id and records too short for their kind each return -1. For example, 35
			// bytes cuts the 11-byte SSID that needs 40, and 83 spectrum bytes is one short of 84.
			Assert.AreEqual (-1, BAG.ProcessRecord (0x55, new byte[4], 4));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x11, ssidCut, 35));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x12, new byte[10], 10));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x13, new byte[83], 83));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x03, new byte[0], 0));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x09, new byte[1], 1));
			Assert.AreEqual (-1, BAG.ProcessRecord (0x10, new byte[3], 3));
			Assert.AreSame (mac, BAG.ThisMAC);
			Assert.AreSame (spec, BAG.SpecData);
			Assert.IsFalse (BAG.ItsAlive);
		}

		[Test]
		public void ScanChainStartsOncePerPortal ()
		{
			Portal p = new Portal ();
			BAG.SetPortalReference (ref p);
			Harness.Until (() => false, 500);
			int before = Harness.Count ("request 09");
			// Two starts on the same portal must together send just one band request within the
			// next 500 ms.
			BAG.InitializeScanData ();
			BAG.InitializeScanData ();
			Harness.Until (() => false, 500);
			p.Dispose ();
			Assert.AreEqual (1, Harness.Count ("request 09") - before);
		}

		[Test]
		public void KnownMacIsUpdatedNotAddedTwice ()
		{
			UIList list = List ();
			list.NewData (Heard (6, -70, 0x0080, 0x0001, "00-0C-41-12-34-56"));
			// The second sighting of the same address must leave one entry, now at -50 dBm.
			Assert.AreEqual (1, list.NewData (Heard (6, -50, 0x0080, 0x0001, "00-0C-41-12-34-56")));
			Assert.AreEqual (-50, ((List<PacketData>)Harness.Field (list, "MacList"))[0].rssi);
		}

		[Test]
		public void PacketsFromAnotherChannelAreIgnored ()
		{
			UIList list = List ();
			Assert.AreEqual (0, list.NewData (Heard (1, -50, 0x0080, 0x0001, "00-09-5B-21-43-65")));
			list.NewData (Heard (0, -50, 0x0008, 0x0000, "00-40-96-AA-BB-CC"));
			// A station record carries channel 0 and is stored with the current channel, 6, while
			// the channel-1 beacon was refused.
			Assert.AreEqual (6, ((List<PacketData>)Harness.Field (list, "MacList"))[0].channel);
		}

		[Test]
		public void PageCountFollowsTheList ()
		{
			UIList list = List ();
			for (int i = 1; i <= 11; i++)
			{
				list.NewData (Heard (6, -50, 0x0080, 0x0001, "00-0C-41-00-00-" + i.ToString ("X2")));
				// At five radios a page, the page count is the ceiling of i/5: 5 gives 1, 6 gives
				// 2 and 11 gives 3.
				Assert.AreEqual ((i + 4) / 5, list.Pages);
			}
		}

		[Test]
		public void FiltersAddStrictlyAboveAndDropStrictlyBelow ()
		{
			UIList list = List ();
			BAG.FilterThreshold = true;
			BAG.FilterRssiThreshold = -60;
			// Adding needs RSSI strictly above the threshold, so -60 is refused and -59 accepted.
			list.NewData (Heard (6, -60, 0x0080, 0x0001, "00-0C-41-00-00-01"));
			Assert.AreEqual (0, list.Count (), "at the threshold is not added");
			list.NewData (Heard (6, -59, 0x0080, 0x0001, "00-0C-41-00-00-02"));
			BAG.SecurityCheck = true;
			// With WEP only on, the open 0x0001 radio is refused and the 0x0011 radio is added.
			list.NewData (Heard (6, -40, 0x0080, 0x0001, "00-0C-41-00-00-03"));
			list.NewData (Heard (6, -40, 0x0080, 0x0011, "00-0C-41-00-00-04"));
			Assert.AreEqual (2, list.Count (), "open radio not added while WEP only");

			// The timer prunes only while the inactivity filter is on.
			List<PacketData> radios = (List<PacketData>)Harness.Field (list, "MacList");
			BAG.FilterRssiThreshold = -59;
			BAG.SecurityShowInList = false;
			// timer1_Tick is private and removes nothing while the inactivity filter is off.
			Harness.Call (list, "timer1_Tick", this, EventArgs.Empty);
			Assert.AreEqual (2, list.Count ());
			BAG.FilterInactivity = true;
			BAG.FilterInactivityTime = 30;
			// With SecurityShowInList false the WEP radio goes. The -59 radio at threshold -59 is
			// not strictly below it, so it stays.
			Harness.Call (list, "timer1_Tick", this, EventArgs.Empty);
			Assert.AreEqual (1, list.Count (), "WEP radio dropped while open only; one at the threshold stays");
			// Backdating past the 30 s limit makes the remaining radio inactive.
			radios[0].time = DateTime.Now.AddSeconds (-31);
			BAG.SecurityCheck = false;
			Harness.Call (list, "timer1_Tick", this, EventArgs.Empty);
			Assert.AreEqual (0, list.Count (), "inactive radio dropped");
			// Restored because BAG's statics outlive this test and would change later ones.
			BAG.SecurityShowInList = true;
		}
	}
}
