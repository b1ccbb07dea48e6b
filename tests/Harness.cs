using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace BAG.Tests
{
	/// <summary>
	/// Starts the stand-in device (stubs/) on the port that the tests' App.config names, with the
	/// example scene, and joins the program as its start does.
	/// </summary>
	[SetUpFixture]
	public class Harness
	{
		private static Process Device;
		private static StringBuilder Output = new StringBuilder ();

		[SetUp]
		public void StartDevice ()
		{
			// With no sound card, Mono's SoundPlayer spins for ever; ALSA's null device lets it end.
			string alsa = Path.Combine (Path.GetTempPath (), "bag-asound.conf");
			File.WriteAllText (alsa, "pcm.!default { type null }\n");
			Environment.SetEnvironmentVariable ("ALSA_CONFIG_PATH", "/usr/share/alsa/alsa.conf:" + alsa);
			string root = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "../../");
			string port = ConfigurationManager.AppSettings["Port"].Split (':')[1];
			ProcessStartInfo psi = new ProcessStartInfo ("mono", root + "stubs/bin/YJ.exe " + root + "stubs/scene.txt " + port);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			Device = Process.Start (psi);
			Device.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine (e.Data); };
			Device.BeginOutputReadLine ();
			Assert.IsTrue (Until (() => Seen ().Contains ("stand-in on"), 10000));
		}

		[TearDown]
		public void StopDevice ()
		{
			Device.Kill ();
		}

		/// <summary>
		/// What the stand-in has printed since the program last started: one line a request.
		/// </summary>
		public static string Seen ()
		{
			lock (Output)
			{
				return Output.ToString ();
			}
		}

		/// <summary>
		/// How often the stand-in has printed a text since the program last started.
		/// </summary>
		public static int Count (string part)
		{
			return Regex.Matches (Seen (), Regex.Escape (part)).Count;
		}

		/// <summary>
		/// Runs the program's message loop until done holds or the time is up.
		/// </summary>
		public static bool Until (Func<bool> done, int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds (ms);
			while (!done () && DateTime.Now < end)
			{
				Application.DoEvents ();
				Thread.Sleep (10);
			}
			return done ();
		}

		/// <summary>
		/// Starts the program on the stand-in with the list filters off.
		/// </summary>
		public static MainForm Start ()
		{
			BAG.FilterThreshold = BAG.FilterInactivity = BAG.SecurityCheck = false;
			lock (Output)
			{
				Output.Length = 0;
			}
			MainForm f = new MainForm ();
			f.Show ();
			return f;
		}

		/// <summary>
		/// Closes the program and waits for the stand-in to see it go.
		/// </summary>
		public static void Close (MainForm f)
		{
			if (!f.IsDisposed)
			{
				f.Close ();
			}
			Until (() => Seen ().Contains ("client gone"), 5000);
		}

		/// <summary>
		/// Chooses a tab from the tab strip's menu, as a tap on its title does.
		/// </summary>
		public static void Choose (MainForm f, int tab)
		{
			ContextMenu menu = (ContextMenu)Field (Find<TabMenu> (f.cp), "TabChoices");
			menu.MenuItems[tab].PerformClick ();
			Until (() => false, 200);
		}

		/// <summary>
		/// The first control of a type below c, or null.
		/// </summary>
		public static T Find<T> (Control c) where T : Control
		{
			foreach (Control child in c.Controls)
			{
				T found = child as T ?? Find<T> (child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A private field's value.
		/// </summary>
		public static object Field (object o, string name)
		{
			return o.GetType ().GetField (name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue (o);
		}

		/// <summary>
		/// Calls a protected or private method, such as a control's OnClick.
		/// </summary>
		public static void Call (object o, string name, params object[] args)
		{
			for (Type t = o.GetType (); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod (name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					m.Invoke (o, args);
					return;
				}
			}
			throw new MissingMethodException (name);
		}
	}
}
