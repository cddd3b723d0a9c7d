/*
 * Hosts the application's screens in one window and picks the first one from the start type. Other
 * screens reach it through the static Instance to add or pop named screens. In Normal mode a
 * one-off update check runs on a timer thread. When updates exist, it raises UpdatesFound and
 * shows a tray balloon; the tray click, balloon click and menu item all launch the updater.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AllaVik.Business.FormBase;
using System.Threading;
using AllaVik.Business.Multimedia;
using System.Configuration;
using YoutubeGrabber.Updates;
using AllaVik.Business.Controls;



namespace YoutubeGrabber
{
	public class FormsContainer : FormsContainerBase
	{
		/// <summary>
		/// Null until assigned through Instance's setter; Download relies on it to switch screens.
		/// </summary>
		private static FormsContainer instance;
		private System.Threading.Timer updatesTimer;
		private StartType startType;
		private string url;
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private System.Windows.Forms.NotifyIcon notifyIconCE;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpdates;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormsContainer));
			this.notifyIconCE = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemUpdates = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// notifyIconCE
			// 
			this.notifyIconCE.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIconCE.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconCE.Icon")));
			this.notifyIconCE.Visible = true;
			this.notifyIconCE.BalloonTipClicked += new System.EventHandler(this.UpdatesBalloonClickHandler);
			this.notifyIconCE.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIconClickHandler);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUpdates});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(171, 48);
			// 
			// toolStripMenuItemUpdates
			// 
			this.toolStripMenuItemUpdates.Name = "toolStripMenuItemUpdates";
			this.toolStripMenuItemUpdates.Size = new System.Drawing.Size(170, 22);
			this.toolStripMenuItemUpdates.Text = "Check for updates";
			this.toolStripMenuItemUpdates.Click += new System.EventHandler(this.MenuItemUpdatesClickHandler);
			// 
			// FormsContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(300, 466);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormsContainer";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "YouTube AllaVik Lite";
			this.Load += new System.EventHandler(this.Container_Load);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		public enum StartType
		{
			Normal,
			Ringtone,
			RingtoneOnly
		}

		public event EventHandler UpdatesFound;

		private void OnUpdatesFound(object sender, EventArgs e)
		{
			if (UpdatesFound != null)
			{
				UpdatesFound(sender, e);
			}
		}

		public static FormsContainer Instance
		{
			get
			{
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		public FormsContainer(string url, StartType startType)
		{
			this.url = url;
			this.startType = startType;
			InitializeComponent();
		}

		public FormsContainer() : this("", StartType.Normal)
		{
			
		}

		/// <summary>
		/// The window title comes from the appName setting. Ringtone downloads url straight into
		/// the ApplicationData folder as "ringtone", with format id 6 and the first resolution.
		/// Normal opens Start with url and schedules the update check. RingtoneOnly opens Start
		/// with an empty address.
		/// </summary>
		private void Container_Load(object sender, EventArgs e)
		{
			this.Text = ConfigurationManager.AppSettings["appName"];
			if(startType == StartType.Ringtone)
			{
				this.Add("download", new Download(url, FormatCollection.Instance.GetById(6), ResolutionCollection.Instance[0], Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ringtone", false, true));
			}
			else
			{
				if(startType == StartType.Normal)
				{
					this.Add("start", new Start(url));
					// First fires after 10 s; the callback disposes the timer on entry, so the
					// check runs once.
					updatesTimer = new System.Threading.Timer(new TimerCallback(CheckForUpdates), null, 10000, 30000);
				}
				else
				{
					if(startType == StartType.RingtoneOnly)
					{
						this.Add("start", new Start(""));
					}
				}
			}
			

		}

		private void CheckForUpdates(object s)
		{
			updatesTimer.Dispose();
			if(new UpdatesManager().AreThereNewUpdates())
			{
				// Raised on the timer's thread-pool thread, so handlers that touch controls must
				// marshal themselves.
				OnUpdatesFound(this, EventArgs.Empty);
				// The tray icon and its balloon are windows: they show from the window's thread,
				// whose message loop paints them and takes their clicks.
				this.BeginInvoke(new MethodInvoker(delegate
				{
					notifyIconCE.Visible = true;
					notifyIconCE.ShowBalloonTip(10000, "AllaVik", "Updates available. Click here for more details.", ToolTipIcon.Info);
				}));
			}
		}

		/// <summary>
		/// Launches the updater; shared by the tray click, balloon click and menu item.
		/// </summary>
		private void RunUpdater()
		{
			if(!new UpdatesManager().RunUpdater())
			{
				GMessageBox.ShowExclamation("Unable to launch Updater. Try re-installing the program.");
			}
		}

		private void NotifyIconClickHandler(object sender, MouseEventArgs e)
		{
			// Only the left button launches the updater; the right button opens the attached
			// context menu.
			if(e.Button == MouseButtons.Left)
			{
				this.RunUpdater();
			}
		}

		private void UpdatesBalloonClickHandler(object sender, EventArgs e)
		{
			this.RunUpdater();
		}

		private void MenuItemUpdatesClickHandler(object sender, EventArgs e)
		{
			this.RunUpdater();
		}
	}
}
