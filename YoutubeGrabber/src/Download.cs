/*
 * Turns a video page address into a saved file in the chosen format, showing progress on one bar.
 * Loading starts a thread that runs the finder. Its MovieFound callback checks the movie address,
 * falling back to WebFinder, and keeps the movie. It then asks DownloadHelper for the source
 * extension, and that reply starts the download. On completion the file is converted unless its
 * extension already equals the format's, and the result goes to a completion screen or the
 * ringtone maker. Download fills 0–85% of the bar and conversion fills 85–100%. Callbacks arriving
 * on worker threads repost themselves through BeginInvoke before touching controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using MovieFinder;
using MovieFinder.External;
using MovieFinder.Tools;
using ErrorHandler;
using AllaVik.Business.Tools;
using AllaVik.Business.Multimedia;
using AllaVik.Business.Controls;
using AllaVik.Shared.Utilities;
using AllaVik.Shared.Utilities.DownloadObjects;
using AllaVik.Business.Taf;
using RingtoneMaker;

namespace YoutubeGrabber
{
	public class Download : CommonForm
	{
		private string url;
		private Format format;
		private string path;
		private Resolution resolution;
		private string outputFile;
		private bool hdIfPossible = false;
		private bool asRingtone = false;

        /// <summary>
        /// Default source extension, replaced only by a non-empty one from DownloadHelper. It names
        /// the downloaded file and decides in DownloadFileCompleted whether conversion is skipped.
        /// </summary>
        private string extension = ".flv";
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private System.Windows.Forms.LinkLabel reasonsLink;
		private System.Windows.Forms.LinkLabel tellFriendsLink;
		
		private System.Windows.Forms.PictureBox progressImage;
		private System.Windows.Forms.Label movieNameLink;

		private System.Windows.Forms.Label sizeLink;
		private System.Windows.Forms.Label timeLink;
		private System.Windows.Forms.Label descriptionLink;
		private System.Windows.Forms.Label sizeValue;

		private System.Windows.Forms.Label percentLabel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label zeroLink;
		private System.Windows.Forms.Label handredLink;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescription;

		private class MovieInfoArgs
		{

			private Movie movieInfo;

			public Movie MovieInfo
			{
				get
				{
					return this.movieInfo;
				}
				set
				{
					this.movieInfo = value;
				}
			}
		}

		private System.Windows.Forms.Label labelRemaining;
		private System.Windows.Forms.LinkLabel linkLabelCancel;

		/// <summary>
		/// Set just before the download starts; GetRemainingTime measures elapsed time from it.
		/// </summary>
		private DateTime startTime;
		/// <summary>
		/// Stays null until DownloadMovie runs, which CancelClickHandler takes to mean there is
		/// nothing to cancel yet.
		/// </summary>
		private SmartDownloader downloadClient;
        private ExtendedFinder finder;
        private Movie movie;

		#endregion



		/// <summary>
		/// Same as the full constructor with asRingtone false.
		/// </summary>
		public Download(string url, Format format, Resolution resolution, string path, string fileName, bool hdIfPossible) : this(url, format, resolution, path, fileName, hdIfPossible, false)
		{

		}



		public Download(string url, Format format, Resolution resolution, string path, string fileName, bool hdIfPossible, bool asRingtone)
		{
			this.url = url;
			this.format = format;
			this.path = path;
			this.outputFile = fileName;
			this.resolution = resolution;
			this.hdIfPossible = hdIfPossible;
			this.asRingtone = asRingtone;

			InitializeComponent();
			// The picture box width is the bar fill, so a new form starts empty.
			this.progressImage.Width = 0;
		}

		/// <summary>
		/// Extrapolates linearly: elapsed time per percent, times the percent left. Example: 30 s
		/// elapsed at 20% gives 1.5 s per percent, times 80 = 120 s, shown as "2:00 minutes". At 0%
		/// it returns an empty string, which also avoids dividing by zero.
		/// </summary>
		private string GetRemainingTime(SmartDownloadProgressChangedEventArgs e)
		{
			if (e.ProgressPercentage == 0)
			{
				return "";
			}
			DateTime currentTime = DateTime.Now;

			TimeSpan ts = currentTime.Subtract(startTime);

			long total = ts.Ticks/e.ProgressPercentage;
			long remaining = total * (100 - e.ProgressPercentage);
			TimeSpan remainingTimeSpan = new TimeSpan(remaining);
			
			// Minutes are truncated to whole numbers and may exceed 59; only the seconds part is
			// padded to two digits.
			return (int)remainingTimeSpan.TotalMinutes + ":" + GetSeconds(remainingTimeSpan.Seconds) + " minutes";
		}

		/// <summary>
		/// Pads single digits: 7 gives "07", while 10 stays "10".
		/// </summary>
		private string GetSeconds(double seconds)
		{
			if (seconds > 9)
			{
				return seconds.ToString();
			}
			return "0" + seconds.ToString();
		}

		private delegate void SetProgressDelegate(SmartDownloadProgressChangedEventArgs percents);

		/// <summary>
		/// Called from the downloader's thread, so it reposts itself to the UI thread. 247 is the
		/// full bar width in pixels.
		/// </summary>
		private void SetProgress(SmartDownloadProgressChangedEventArgs e) 
		{
			if (this.InvokeRequired)
			{
				SetProgressDelegate d = new SetProgressDelegate(SetProgress);
				 this.BeginInvoke(d, new object[]{e});
			}
			else
			{
				if(e != null)
				{
					// With a total of -1 no percentage can be computed, so the bar is parked at a
					// fixed 80% and size and time show N/A.
					if (e.TotalBytesToReceive == -1)
					{
						int percentage = 80;
						this.progressImage.Width = 247 * percentage / 100;
						this.sizeValue.Text = "N/A";
						this.percentLabel.Text = percentage.ToString() + "%";
						this.labelRemaining.Text = "N/A";
							
					}
					else
					{
						// Download progress is squeezed into the first 85% of the bar, and
						// conversion fills the rest. Example: 50% becomes 42 (42.5 truncated), a
						// width of 247*42/100 = 103 px.
						int correctedPercents = (int)(e.ProgressPercentage * 0.85);
						this.progressImage.Width = 247 * correctedPercents / 100;
						// Size is shown in thousands of bytes, integer-divided.
						this.sizeValue.Text = (e.TotalBytesToReceive / 1000) + " Kb";
						this.percentLabel.Text = correctedPercents + "%";
						this.labelRemaining.Text = GetRemainingTime(e);

					}
				}
				else
				{
					// DownloadMovie passes null to reset the bar to a 1 px sliver before the
					// download starts.
					this.progressImage.Width = 1;
				}
			}

		}

		/// <summary>
		/// Takes an absolute bar percentage, already offset by ConversionProgressChanged. Its
		/// signature matches the Multimedia SetProgressDelegate so it can repost itself.
		/// </summary>
		private void SetConversionProgress(int progress, int lineIndex) 
		{
			if (this.InvokeRequired)
			{
                AllaVik.Business.Multimedia.SetProgressDelegate d = new AllaVik.Business.Multimedia.SetProgressDelegate(SetConversionProgress);
				this.BeginInvoke(d, new object[] { progress, lineIndex });
			}
			else
			{
				this.progressImage.Width = 247 * progress / 100;
				this.percentLabel.Text = progress + "%";
				this.labelRemaining.Text = ResourceDispatcher.Current.GetResourceValue("Conversion");
			}
		}

        /// <summary>
        /// Asks the user only when the finder offers more than one resolution; a single entry is
        /// returned without asking. ShowDialog blocks until the popup closes.
        /// </summary>
        private MovieFinder.ExtendedFinder.Resolution SelectResolutionHandler(MovieFinder.ExtendedFinder.Resolution[] resolutions)
        {

            if (resolutions.Length > 1)
            {
                ResolutionSelectorPopup popup = new ResolutionSelectorPopup(resolutions);
                popup.ShowDialog();
                return popup.Selection;
            }
            else
            {
                return resolutions[0];
            }
        }

		/// <summary>
		/// Runs on the thread started in Download_Load, and FindByUrl raises MovieFound to continue
		/// the chain. Any exception instead adds a new Start screen and shows a message chosen by
		/// exception type.
		/// </summary>
		private void StartFinderAsync()
		{
			try
			{
                ExtendedFinder finder = new ExtendedFinder(true, false);
				finder.MovieFound += new FinderEventHandler(this.FinderMovieFound);
                // The popup shows on the window's thread: Mono can't paint windows of two threads at once.
                finder.SelectResolution = resolutions => (MovieFinder.ExtendedFinder.Resolution)this.Invoke(new MovieFinder.ExtendedFinder.ResolutionSelectionHandler(this.SelectResolutionHandler), new object[] { resolutions });

				finder.FindByUrl(this.url);
			}
			catch (Exception ex)
			{

				FormsContainer.Instance.Add("start", new Start());

				// Types are matched exactly, so a subclass of either exception gets the generic
				// not-found message.
				if (ex.GetType().Equals(typeof(LimitException)))
				{
					// The upgrade prompt shows the name the limit exception carries under the
					// "solutionName" data key; OK opens the premium link.
					if (GMessageBox.ShowQuestion(string.Format(ResourceDispatcher.Current.GetResourceValue("UpgradeMessage"), ex.Data["solutionName"])) == GMessageBox.Result.OK)
					{
						LinksMaster.OpenLink(LinksMaster.LinkTypes.Premium);
					}

				}
				else
				{
					if (ex.GetType().Equals(typeof(SiteIsNotSupportedException)))
					{
						if (GMessageBox.ShowQuestion(ResourceDispatcher.Current.GetResourceValue("SiteNotSupportedMessage")) == GMessageBox.Result.OK)
						{
							LinksMaster.OpenLink(LinksMaster.LinkTypes.FeatureRequest);
						}
					}
					else
					{
						GMessageBox.ShowExclamation(ResourceDispatcher.Current.GetResourceValue("MovieNotFoundMessage"));
					}
				}

				return;
			}
		}

		/// <summary>
		/// Decorate runs first on the UI thread. The finder then runs on its own thread, so the
		/// form stays responsive while the address is resolved.
		/// </summary>
		private void Download_Load(object sender, System.EventArgs e)
		{
			Decorate(this);
			Thread finderThread = new Thread(new ThreadStart(this.StartFinderAsync));
			finderThread.Start();
		}

		private delegate void MovieInfoDelegate(Movie e);

		/// <summary>
		/// May be called from any thread; it reposts itself before writing the labels.
		/// </summary>
		private void DisplayMovieInformation(Movie movie)
		{
			if (this.InvokeRequired)
			{
				MovieInfoDelegate d = new MovieInfoDelegate(DisplayMovieInformation);
				this.BeginInvoke(d, new object[]{movie});
			}
			else
			{
				this.labelName.Text = movie.Name;
				this.labelDescription.Text = movie.Description;
			}
		}

        /// <summary>
        /// The reply goes to SourceFileExtensionReceived, which is the only place the download is
        /// started.
        /// </summary>
        private void GetSourceFileExtension(string url)
        {
            DownloadHelper helper = new DownloadHelper();
            helper.GetDownloadInfo(new DownloadHelperHandler(this.SourceFileExtensionReceived), url);
        }

        private void SourceFileExtensionReceived(DownloadInfo downloadInfo)
        {
            if (this.InvokeRequired)
            {
                DownloadHelperHandler d = new DownloadHelperHandler(SourceFileExtensionReceived);
                this.BeginInvoke(d, new object[] { downloadInfo });
            }
            else
            {
                // An empty reply keeps the current extension, by default .flv.
                if(downloadInfo.FileExtension != "")
                {
                    extension = downloadInfo.FileExtension;
                }
                DownloadMovie();
            }
        }


        /// <summary>
        /// Starts the download once the movie and extension are known. Both event handlers are
        /// attached before DownloadFileAsync. startTime is set right before it, so time estimates
        /// count from the download itself.
        /// </summary>
        private void DownloadMovie()
        {
            DisplayMovieInformation(this.movie);
            this.SetProgress(null);

            this.downloadClient = new SmartDownloader();
            this.startTime = System.DateTime.Now;
            this.downloadClient.DownloadProgressChanged += new SmartDownloader.SmartDownloadProgressChangedEventHandler(DownloadProgressChanged);
            this.downloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);

            // An empty file name falls back to the movie name; either way FileManager makes it
            // safe for the file system.
            if (this.outputFile == "")
            {
                this.outputFile = FileManager.MakeFileNameSafe(movie.Name);
            }
            else
            {
                this.outputFile = FileManager.MakeFileNameSafe(this.outputFile);
            }
            // The target is path + \ + name + extension. DownloadFileCompleted rebuilds the same
            // string as converter input, so both must change together.
            downloadClient.DownloadFileAsync(movie.MovieUrl, path + "\\" + this.outputFile + extension);
        }


		/// <summary>
		/// Raised by the finder during FindByUrl. If the Uri constructor rejects the movie address
		/// (null or malformed), it retries once through WebFinder, in HQ when hdIfPossible is set.
		/// If that address also fails, the error is reported and the chain stops.
		/// </summary>
		public void FinderMovieFound(object sender, EventArgs e)
		{
			// The finder is stored; DownloadMovie reads the movie kept below.
			ExtendedFinder finder = sender as ExtendedFinder;
            this.finder = finder;
			Movie movie = finder.Result;

			System.Uri testaddress;

			try
			{
				testaddress = new Uri(movie.MovieUrl);
			}
			catch (Exception)
			{
				if (hdIfPossible)
				{
					movie = WebFinder.Current.FindHQ(url);
				}
				else
				{
					movie = WebFinder.Current.Find(url);
				}

				try
				{
					testaddress = new Uri(movie.MovieUrl);
				}
				catch (Exception exception)
				{
					this.WorkAroundException(exception, url);

					return;
				}
			}

			// The movie found by the fallback, where it ran, is the one DownloadMovie fetches.
			this.movie = movie;
			this.GetSourceFileExtension(movie.MovieUrl);

        }

        /// <summary>
        /// Logs the stack trace and message with the form's url and the localized not-found text,
        /// then asks FormsContainer to pop the "start" screen.
        /// </summary>
        private void WorkAroundException(Exception ex, string url)
        {
            ErrorManager.Current.HandleError(ex.StackTrace, ex.Message + ". Download failed at: " + this.url + " " + ResourceDispatcher.Current.GetResourceValue("MovieNotFoundMessage"), false);

            FormsContainer.Instance.Pop("start");
        }



		/// <summary>
		/// A successful download is either passed through or converted. A cancelled download does
		/// nothing here, since CancelClickHandler already added the start screen. An error is
		/// reported together with the firewall hint.
		/// </summary>
		private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if(!e.Cancelled && e.Error == null)
			{
				// Same extension as the target format: no conversion, the bar jumps to 100% and
				// completion runs at once.
				if(this.format.Extension == extension)
				{
					WorkAroundHDissue();
				}
				else

				{
					Converter11 converter = new Converter11();
					converter.ConvertationEnded += new Converter11.ConverEventHandler(this.ConvertationEnded);
					converter.Format = this.format;
					converter.Resolution = this.resolution;
					// Input and output differ only in extension, so the converted file lands
					// beside the download.
					converter.InputFile = path + "\\" + this.outputFile + extension;
					converter.OutputFile = path + "\\" + this.outputFile + this.format.Extension;

					converter.ProgressHandler = new Conversion11ProgressDelegate(this.ConversionProgressChanged);
			
					converter.Convert();
				}
			}
			else
			{
				if (e.Error != null && !e.Cancelled)
				{
					ErrorManager.Current.HandleError(e.Error.StackTrace, e.Error.Message + " " + ResourceDispatcher.Current.GetResourceValue("FirewallMessage"), false);
					return;
				}
			}
			
		}

		/// <summary>
		/// Reports a finished conversion: progress 100 maps to 85 + 15 = 100% on the bar, then
		/// ConvertationEnded shows the completion screen.
		/// </summary>
		private void WorkAroundHDissue()
		{
			ConversionProgressChanged(100, "", null);
			ConvertationEnded(this, EventArgs.Empty);
		}

		private void ConversionProgressChanged(int progress, string fileName, Converter11 converter)
		{
			// Maps converter progress 0–100 onto 85–100% of the bar. Example: 40 gives 85 + 6 =
			// 91%.
			this.SetConversionProgress((int)(85 + progress * 0.15), 0);
		}

		/// <summary>
		/// Reposts itself to the UI thread. WinForms calls an EventHandler posted without arguments
		/// with the control as sender and empty event args.
		/// </summary>
		private void ConvertationEnded(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(this.ConvertationEnded));
			}
			else
				this.ShowComplete();
		}

		/// <summary>
		/// Both branches use path + name + format extension. That is the converter output, or the
		/// downloaded file itself when conversion was skipped, since the extensions were then
		/// equal.
		/// </summary>
		private void ShowComplete()
		{
			if (this.asRingtone)
			{
				// The ringtone control is added first, then given its source file.
				var ringtoneMaker = new RingtoneMakerControl(30);
				FormsContainer.Instance.Add("ringtone", ringtoneMaker);
				ringtoneMaker.SourceFileName = path + "\\" + this.outputFile + this.format.Extension;
			}
			else
			{
				FormsContainer.Instance.Add("complete", new Complete(path + "\\" + this.outputFile + this.format.Extension, this.url));
			}
		}
		
		private void DownloadProgressChanged(object sender, SmartDownloadProgressChangedEventArgs e)
		{
			SetProgress(e);
		}

		/// <summary>
		/// Builds a full path from path and the finder's movie name, replacing characters Windows
		/// forbids in file names with underscores; no extension is added.
		/// </summary>
		private string prepareOutputFileName(MovieFinder.Finder finder)
		{
			string outputFile;

			string folder = path;
			folder.TrimEnd(new char[] {'\\','/'});
			outputFile = (path + "\\" + finder.Result.Name.Replace("/", "_")
				.Replace("\\", "_")
				.Replace("\"", "_")
				.Replace(":", "_")
				.Replace("?", "_")
				.Replace("*", "_")
				.Replace("<", "_")
				.Replace(">", "_")
				.Replace("|", "_"));
			return outputFile;
		}

		/// <summary>
		/// Before DownloadMovie has created the downloader there is nothing to cancel. After
		/// confirmation the download is cancelled and a new Start screen is added;
		/// DownloadFileCompleted then sees Cancelled and does nothing.
		/// </summary>
		private void CancelClickHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(this.downloadClient == null)
			{
				GMessageBox.ShowInfo(ResourceDispatcher.Current.GetResourceValue("CantCancelMessage"));
				return;
			}

			if(GMessageBox.ShowQuestion(ResourceDispatcher.Current.GetResourceValue("CancelDownloadMessage")) == GMessageBox.Result.OK)
			{
				this.downloadClient.CancelAsync();
				FormsContainer.Instance.Add("start", new Start());
			}
		}

		private void TellAFriendHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			TafManager manager = new TafManager();
			manager.OpenTafLink();
		}

		#region InitializeComponent

		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}

			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Download));
			this.reasonsLink = new System.Windows.Forms.LinkLabel();
			this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
			this.progressImage = new System.Windows.Forms.PictureBox();
			this.movieNameLink = new System.Windows.Forms.Label();
			this.sizeLink = new System.Windows.Forms.Label();
			this.timeLink = new System.Windows.Forms.Label();
			this.descriptionLink = new System.Windows.Forms.Label();
			this.sizeValue = new System.Windows.Forms.Label();
			this.percentLabel = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.zeroLink = new System.Windows.Forms.Label();
			this.handredLink = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelRemaining = new System.Windows.Forms.Label();
			this.linkLabelCancel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.progressImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// reasonsLink
			// 
			this.reasonsLink.AccessibleDescription = null;
			this.reasonsLink.AccessibleName = null;
			resources.ApplyResources(this.reasonsLink, "reasonsLink");
			this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
			this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
			this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.reasonsLink.LinkColor = System.Drawing.Color.White;
			this.reasonsLink.Name = "reasonsLink";
			this.reasonsLink.TabStop = true;
			// 
			// tellFriendsLink
			// 
			this.tellFriendsLink.AccessibleDescription = null;
			this.tellFriendsLink.AccessibleName = null;
			resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
			this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
			this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
			this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
			this.tellFriendsLink.Name = "tellFriendsLink";
			this.tellFriendsLink.TabStop = true;
			this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
			// 
			// progressImage
			// 
			this.progressImage.AccessibleDescription = null;
			this.progressImage.AccessibleName = null;
			resources.ApplyResources(this.progressImage, "progressImage");
			this.progressImage.BackgroundImage = null;
			this.progressImage.Font = null;
			this.progressImage.Image = global::YoutubeGrabber.Properties.Resources.progress;
			this.progressImage.ImageLocation = null;
			this.progressImage.Name = "progressImage";
			this.progressImage.TabStop = false;
			// 
			// movieNameLink
			// 
			this.movieNameLink.AccessibleDescription = null;
			this.movieNameLink.AccessibleName = null;
			resources.ApplyResources(this.movieNameLink, "movieNameLink");
			this.movieNameLink.BackColor = System.Drawing.Color.Transparent;
			this.movieNameLink.ForeColor = System.Drawing.Color.LightGray;
			this.movieNameLink.Name = "movieNameLink";
			// 
			// sizeLink
			// 
			this.sizeLink.AccessibleDescription = null;
			this.sizeLink.AccessibleName = null;
			resources.ApplyResources(this.sizeLink, "sizeLink");
			this.sizeLink.BackColor = System.Drawing.Color.Transparent;
			this.sizeLink.ForeColor = System.Drawing.Color.LightGray;
			this.sizeLink.Name = "sizeLink";
			// 
			// timeLink
			// 
			this.timeLink.AccessibleDescription = null;
			this.timeLink.AccessibleName = null;
			resources.ApplyResources(this.timeLink, "timeLink");
			this.timeLink.BackColor = System.Drawing.Color.Transparent;
			this.timeLink.ForeColor = System.Drawing.Color.LightGray;
			this.timeLink.Name = "timeLink";
			// 
			// descriptionLink
			// 
			this.descriptionLink.AccessibleDescription = null;
			this.descriptionLink.AccessibleName = null;
			resources.ApplyResources(this.descriptionLink, "descriptionLink");
			this.descriptionLink.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLink.ForeColor = System.Drawing.Color.LightGray;
			this.descriptionLink.Name = "descriptionLink";
			// 
			// sizeValue
			// 
			this.sizeValue.AccessibleDescription = null;
			this.sizeValue.AccessibleName = null;
			resources.ApplyResources(this.sizeValue, "sizeValue");
			this.sizeValue.BackColor = System.Drawing.Color.Transparent;
			this.sizeValue.ForeColor = System.Drawing.Color.White;
			this.sizeValue.Name = "sizeValue";
			// 
			// percentLabel
			// 
			this.percentLabel.AccessibleDescription = null;
			this.percentLabel.AccessibleName = null;
			resources.ApplyResources(this.percentLabel, "percentLabel");
			this.percentLabel.BackColor = System.Drawing.Color.Transparent;
			this.percentLabel.ForeColor = System.Drawing.Color.White;
			this.percentLabel.Name = "percentLabel";
			// 
			// pictureBox2
			// 
			this.pictureBox2.AccessibleDescription = null;
			this.pictureBox2.AccessibleName = null;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.BackColor = System.Drawing.Color.White;
			this.pictureBox2.BackgroundImage = null;
			this.pictureBox2.Font = null;
			this.pictureBox2.ImageLocation = null;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Tag = "NotDecorate";
			// 
			// zeroLink
			// 
			this.zeroLink.AccessibleDescription = null;
			this.zeroLink.AccessibleName = null;
			resources.ApplyResources(this.zeroLink, "zeroLink");
			this.zeroLink.BackColor = System.Drawing.Color.Transparent;
			this.zeroLink.ForeColor = System.Drawing.Color.White;
			this.zeroLink.Name = "zeroLink";
			// 
			// handredLink
			// 
			this.handredLink.AccessibleDescription = null;
			this.handredLink.AccessibleName = null;
			resources.ApplyResources(this.handredLink, "handredLink");
			this.handredLink.BackColor = System.Drawing.Color.Transparent;
			this.handredLink.ForeColor = System.Drawing.Color.White;
			this.handredLink.Name = "handredLink";
			// 
			// labelName
			// 
			this.labelName.AccessibleDescription = null;
			this.labelName.AccessibleName = null;
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.ForeColor = System.Drawing.Color.White;
			this.labelName.Name = "labelName";
			// 
			// labelDescription
			// 
			this.labelDescription.AccessibleDescription = null;
			this.labelDescription.AccessibleName = null;
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.ForeColor = System.Drawing.Color.White;
			this.labelDescription.Name = "labelDescription";
			// 
			// labelRemaining
			// 
			this.labelRemaining.AccessibleDescription = null;
			this.labelRemaining.AccessibleName = null;
			resources.ApplyResources(this.labelRemaining, "labelRemaining");
			this.labelRemaining.ForeColor = System.Drawing.Color.White;
			this.labelRemaining.Name = "labelRemaining";
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.AccessibleDescription = null;
			this.linkLabelCancel.AccessibleName = null;
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			this.linkLabelCancel.Font = null;
			this.linkLabelCancel.LinkColor = System.Drawing.Color.Red;
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.TabStop = true;
			this.linkLabelCancel.VisitedLinkColor = System.Drawing.Color.Red;
			this.linkLabelCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CancelClickHandler);
			// 
			// Download
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.BackgroundImage = null;
			this.Controls.Add(this.linkLabelCancel);
			this.Controls.Add(this.labelRemaining);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.handredLink);
			this.Controls.Add(this.zeroLink);
			this.Controls.Add(this.percentLabel);
			this.Controls.Add(this.sizeValue);
			this.Controls.Add(this.descriptionLink);
			this.Controls.Add(this.timeLink);
			this.Controls.Add(this.sizeLink);
			this.Controls.Add(this.movieNameLink);
			this.Controls.Add(this.progressImage);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.reasonsLink);
			this.Controls.Add(this.tellFriendsLink);
			this.Font = null;
			this.Name = "Download";
			this.Load += new System.EventHandler(this.Download_Load);
			((System.ComponentModel.ISupportInitialize)(this.progressImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
