using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The link to the YJ. A hidden control that opens the port named by App.config's Port (a serial
	/// port name, or host:port for a serial line served over TCP; empty scans the serial ports), cuts
	/// what arrives into records (ID, 2-byte little-endian length, data) and raises NewRecord for
	/// each on its own reader thread.
	/// </summary>
	public class Portal : System.Windows.Forms.Control
	{
		/// <summary>
		/// One record read from the YJ
		/// </summary>
		public class RecordEventArgs : System.EventArgs
		{
			/// <summary>
			/// Record ID
			/// </summary>
			public int ID;

			/// <summary>
			/// Record data
			/// </summary>
			public byte[] Data;

			/// <summary>
			/// Length of the record data
			/// </summary>
			public uint Length;

			/// <summary>
			/// Constructor
			/// </summary>
			public RecordEventArgs (int id, byte[] data, uint length)
			{
				this.ID = id;
				this.Data = data;
				this.Length = length;
			}
		}

		public delegate void RecordEventHandler(object sender, RecordEventArgs e);

		/// <summary>
		/// Raised on the reader thread for every record read
		/// </summary>
		public event RecordEventHandler NewRecord;

		/// <summary>
		/// The open port, or null while none is open
		/// </summary>
		private Stream Port;

		/// <summary>
		/// Serializes writes from the reader and the UI threads
		/// </summary>
		private object WriteLock = new object ();

		/// <summary>
		/// Constructor: starts the port scan, which goes on as the reader.
		/// </summary>
		public Portal ()
		{
			Thread reader = new Thread (new ThreadStart (this.Scan));
			reader.IsBackground = true;
			reader.Start ();
		}

		/// <summary>
		/// Opens the configured port, or the first serial port that opens, then reads records
		/// until the port closes.
		/// </summary>
		private void Scan ()
		{
			string name = ConfigurationManager.AppSettings["Port"];
			string[] names = (name == null || name == "") ? SerialPort.GetPortNames () : new string[] { name };
			foreach (string n in names)
			{
				try
				{
					this.Port = Open (n);
					break;
				}
				catch (Exception)
				{
				}
			}
			try
			{
				byte[] head = new byte[3];
				while (this.Port != null && ReadFully (head))
				{
					byte[] data = new byte[head[1] | head[2] << 8];
					if (!ReadFully (data))
					{
						break;
					}
					if (this.NewRecord != null)
					{
						this.NewRecord (this, new RecordEventArgs (head[0], data, (uint)data.Length));
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Opens a port by name: host:port over TCP, anything else as a serial port.
		/// </summary>
		private static Stream Open (string name)
		{
			int colon = name.LastIndexOf (':');
			if (colon > 0)
			{
				Socket s = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				s.Connect (name.Substring (0, colon), int.Parse (name.Substring (colon + 1)));
				return new NetworkStream (s, true);
			}
			SerialPort sp = new SerialPort (name);
			sp.Open ();
			return sp.BaseStream;
		}

		/// <summary>
		/// Fills the buffer from the port; false when the port closes first.
		/// </summary>
		private bool ReadFully (byte[] buffer)
		{
			Stream s = this.Port;
			for (int got = 0, n; got < buffer.Length; got += n)
			{
				n = s == null ? 0 : s.Read (buffer, got, buffer.Length - got);
				if (n <= 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes one record; does nothing while no port is open.
		/// </summary>
		/// <param name="id">Record ID</param>
		/// <param name="data">Record data</param>
		public void Send (byte id, byte[] data)
		{
			lock (this.WriteLock)
			{
				Stream s = this.Port;
				if (s == null)
				{
					return;
				}
				byte[] rec = new byte[3 + data.Length];
				rec[0] = id;
				rec[1] = (byte)data.Length;
				rec[2] = (byte)(data.Length >> 8);
				data.CopyTo (rec, 3);
				try
				{
					s.Write (rec, 0, rec.Length);
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>
		/// Closes the port, which ends the reader.
		/// </summary>
		public void Close ()
		{
			Stream s = this.Port;
			this.Port = null;
			if (s != null)
			{
				s.Close ();
			}
		}

		/// <summary>
		/// Closes the port along with the control.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			this.Close ();
			base.Dispose (disposing);
		}
	}
}
