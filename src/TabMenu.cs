using System;
using System.Drawing;
using System.Windows.Forms;

namespace BAG
{
	/// <summary>
	/// The tab strip: shows the current tab's first image and title in its colours. A tap opens a
	/// menu of every tab's title and the Log item, which shows or hides the control panel's log panel.
	/// </summary>
	public class TabMenu : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Carries the index of the chosen tab
		/// </summary>
		public class ChoiceEventArgs : System.EventArgs
		{
			public int Choice;

			public ChoiceEventArgs (int choice)
			{
				this.Choice = choice;
			}
		}

		public delegate void ChoiceEventHandler(object sender, ChoiceEventArgs e);

		/// <summary>
		/// Raised when a tab becomes current
		/// </summary>
		public event ChoiceEventHandler ItemChosen;

		private string[] Titles;
		private ImageList[] Images;
		private Color[] Back;
		private Color[] Fore;
		private int Current;
		private System.Windows.Forms.ContextMenu TabChoices;
		private System.Windows.Forms.MenuItem LogItem;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="count">Number of tabs</param>
		public TabMenu (int count)
		{
			InitializeComponent ();
			this.Titles = new string[count];
			this.Images = new ImageList[count];
			this.Back = new Color[count];
			this.Fore = new Color[count];
			for (int i = 0; i < count; i++)
			{
				this.TabChoices.MenuItems.Add (i, new MenuItem ("", new EventHandler (this.Tab_Click)));
			}
		}

		/// <summary>
		/// Required method to construct designer.
		/// </summary>
		private void InitializeComponent ()
		{
			this.TabChoices = new System.Windows.Forms.ContextMenu ();
			this.LogItem = new System.Windows.Forms.MenuItem ();
			this.SuspendLayout ();
			//
			// TabChoices
			//
			this.TabChoices.MenuItems.AddRange (new System.Windows.Forms.MenuItem[] { new System.Windows.Forms.MenuItem ("-"), this.LogItem });
			//
			// LogItem
			//
			this.LogItem.Text = "Log";
			this.LogItem.Click += new System.EventHandler (this.LogItem_Click);
			//
			// TabMenu
			//
			this.Name = "TabMenu";
			this.Size = new System.Drawing.Size (240, 52);
			this.Paint += new System.Windows.Forms.PaintEventHandler (this.TabMenu_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler (this.TabMenu_MouseDown);
			this.ResumeLayout (false);
		}

		/// <summary>
		/// Sets a tab's title, images and background, with white text.
		/// </summary>
		public void UpdateTab (int index, string title, ImageList images, Color back)
		{
			UpdateTab (index, title, images, back, Color.White);
		}

		/// <summary>
		/// Sets a tab's title, images and colours.
		/// </summary>
		public void UpdateTab (int index, string title, ImageList images, Color back, Color fore)
		{
			this.Titles[index] = title;
			this.Images[index] = images;
			this.Back[index] = back;
			this.Fore[index] = fore;
			this.TabChoices.MenuItems[index].Text = title;
			this.Invalidate ();
		}

		/// <summary>
		/// Makes a tab current and raises ItemChosen for it.
		/// </summary>
		public void SetTab (int index)
		{
			this.Current = index;
			this.Invalidate ();
			if (this.ItemChosen != null)
			{
				this.ItemChosen (this, new ChoiceEventArgs (index));
			}
		}

		private void TabMenu_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.Clear (this.Back[this.Current]);
			ImageList il = this.Images[this.Current];
			if (il != null && il.Images.Count > 0)
			{
				e.Graphics.DrawImage (il.Images[0], 4, 10);
			}
			using (Font f = new Font (FontFamily.GenericSansSerif, 8, FontStyle.Bold))
			using (SolidBrush b = new SolidBrush (this.Fore[this.Current]))
			{
				e.Graphics.DrawString (this.Titles[this.Current], f, b, new RectangleF (40, 10, 128, 32));
			}
		}

		private void TabMenu_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.TabChoices.Show (this, new Point (0, this.Height));
		}

		private void Tab_Click (object sender, System.EventArgs e)
		{
			SetTab (this.TabChoices.MenuItems.IndexOf ((MenuItem)sender));
		}

		private void LogItem_Click (object sender, System.EventArgs e)
		{
			this.LogItem.Checked = !this.LogItem.Checked;
			ControlPanel cp = (ControlPanel)this.Parent;
			if (this.LogItem.Checked)
			{
				cp.EnableLogPanel ();
			}
			else
			{
				cp.DisableLogPanel ();
			}
		}
	}
}
