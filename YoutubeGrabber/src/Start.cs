/*
 * Builds the download form: the user enters a URL, picks a format, a resolution, a destination
 * folder and an optional file name, and clicking the start picture checks these inputs and hands a
 * Download to FormsContainer. On Load, the format list is filled before the saved settings are
 * applied, because the saved combo indices are clamped against the item counts that are already
 * present. Changing the format rebuilds the resolution list, so code that sets both indices sets
 * the format first. Settings are saved when the parent form closes, and an UpdatesFound event from
 * the container relabels the updates link on the UI thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AllaVik.Business.Controls;
using AllaVik.Business.Multimedia;
using AllaVik.Business.Tools;
using YoutubeGrabber.Updates;
using System.Diagnostics;
using System.Configuration;
using AllaVik.Business.Controls.InputBox;
using AllaVik.Shared.Utilities;

namespace YoutubeGrabber
{
    public partial class Start: CommonForm
    {
        /// <summary>
        /// Destination folder used for downloads and saved in the settings. It changes only through
        /// the Browse dialog and SetFilePathInTextBox, so text typed directly into textBoxFolder
        /// does not update it.
        /// </summary>
        private string currentPath;
        /// <summary>
        /// Settings loaded on Load. Both uses check for null: when it is null, defaults are
        /// applied, and saving creates a new object.
        /// </summary>
        private DefaultSettings dSettings;
        /// <summary>
        /// Optional file name for the next download, where "" means none. It is cleared after each
        /// download is queued, so a chosen name applies to one download only.
        /// </summary>
        private string destinationFileName = "";

        #region initialization
        
        /// <summary>
        /// An empty url falls back to the page open in Internet Explorer. FormsContainer.Instance
        /// must already be set when this runs, because the constructor subscribes to its
        /// UpdatesFound event.
        /// </summary>
        public Start(string url)
        {
            InitializeComponent();
            DisableUpgradeLink();
            HideHdCheckbox();

            if(url == "")
            {
                this.url.Text = IEutilities.GetActiveIEUrl();
            }
            else
            {
                this.url.Text = url;
            }

            // The handlers are attached after InitializeComponent, so setting the controls'
            // initial values in the designer does not fire them.
            buttonBrowse.Click += new EventHandler(ButtonBrowseClickHandler);   
            formatCombo.SelectedIndexChanged += new EventHandler(FormatChangedHandler);
            this.ParentChanged += new EventHandler(Start_ParentChanged);

            FormsContainer.Instance.UpdatesFound += new EventHandler(UpdatesFoundHandler);
        }

        /// <summary>
        /// The parent form is only known once the control is placed, so the closing hook is
        /// attached here, once per form.
        /// </summary>
        void Start_ParentChanged(object sender, EventArgs e)
        {
            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosing -= new FormClosingEventHandler(ParentFormFormClosingHandler);
                this.ParentForm.FormClosing += new FormClosingEventHandler(ParentFormFormClosingHandler);
            }
        }

        void ParentFormFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            // Saving here keeps the current format, resolution, folder and culture for the next
            // launch.
            SaveDefaultSettings();
        }

        public Start() : this("")
        {
        }

        private void FormatChangedHandler(object sender, EventArgs e)
        {
            // Index 2 is the localized "EnableAdditionalFormats" text that PopulateFormats adds,
            // not a Format. Selecting it resets the index to 0, which fires this handler again and
            // fills the resolutions for index 0, and then the link opens. As a result
            // GetSelectedFormat never sees that item selected.
            if (formatCombo.SelectedIndex == 2)
            {
                formatCombo.SelectedIndex = 0;
                LinksMaster.OpenLink(LinksMaster.LinkTypes.EnableAdditionalFormats);
                return;
            }

            comboBoxResolution.Items.Clear();

            // Index 7 takes the 3gp resolution list, 8 or 9 take only the first standard
            // resolution, and every other index takes the full standard list. In each case the
            // first entry is selected.
            if (formatCombo.SelectedIndex == 7)
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.Instance3gp.ToArray());
                comboBoxResolution.SelectedIndex = 0;
                return;
            }

            if(!(formatCombo.SelectedIndex == 8 || formatCombo.SelectedIndex == 9))
            {
                comboBoxResolution.Items.AddRange(ResolutionCollection.Instance.ToArray());
                comboBoxResolution.SelectedIndex = 0;
                return;
            }

            comboBoxResolution.Items.Add(ResolutionCollection.Instance.ToArray()[0]);
            comboBoxResolution.SelectedIndex = 0;
        }

        private void ButtonBrowseClickHandler(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();

            // The dialog opens at the folder currently shown. Cancelling leaves both the text box
            // and currentPath unchanged.
            fd.SelectedPath = textBoxFolder.Text;

            try
            {
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    currentPath = fd.SelectedPath;
                    textBoxFolder.Text = currentPath;
                }
            }
            catch (Exception ex)
            {
                GMessageBox.ShowExclamation(ex.Message);
                // After the error message, the destination falls back to the user's Personal
                // folder.
                SetFilePathInTextBox();
            }
            fd.Dispose();
        }

        private void Start_Load(object sender, EventArgs e)
        {
            // The order matters: formats must exist before SetDownloadDefaults clamps and applies
            // the saved indices, and the culture is applied last through LanguageSelectedHandler.
            Decorate(this);  
            PopulateFormats();
            ReadDefaultSettings();
            SetDownloadDefaults();
            SetBuildNumber();
        }

        private void SetBuildNumber()
        {
            // Shows the four-part version of this form's assembly after the "Build: " prefix.
            labelBuildNo.Text = "Build: " + GetType().Assembly.GetName().Version.ToString();
        }

        private void PopulateFormats()
        {
            formatCombo.Items.Clear();

            Format[] formats = FormatCollection.Instance.ToArray();
            // Only the first two formats are listed, followed by the localized prompt item at
            // index 2. Selecting index 0 fires FormatChangedHandler, which fills the resolution
            // list.
            formatCombo.Items.Add(formats[0]);
            formatCombo.Items.Add(formats[1]);
            formatCombo.Items.Add(ResourceDispatcher.Current.GetResourceValue("EnableAdditionalFormats"));

            formatCombo.SelectedIndex = 0;
        }

        private void ReadDefaultSettings()
        {
            dSettings = XmlUtilities.GetDefaultSettings();
        }

        private void SaveDefaultSettings()
        {
            if(dSettings == null)
            {
                dSettings = new DefaultSettings();
            }

            // Stores indices rather than values, so they are checked against item counts again
            // when the settings are read back.
            dSettings.DownloadQualityIndex = comboBoxResolution.SelectedIndex;

            dSettings.DownloadSaveInPath = currentPath;
            dSettings.DownloadVideoFormatIndex = formatCombo.SelectedIndex;
            // Saves the name of the current UI culture, which SetDownloadDefaults turns back into
            // a CultureInfo at the next start.
            dSettings.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            XmlUtilities.SaveDefaultSettings(dSettings);
        }

        private void SetDownloadDefaults()
        {
            System.Globalization.CultureInfo ci;

            if (dSettings != null)
            {
                ci = new System.Globalization.CultureInfo(dSettings.Culture);

                // A stored index beyond the list falls back to 0. For example, a saved format
                // index of 5 with three items gives 0.
                if (dSettings.DownloadVideoFormatIndex > formatCombo.Items.Count - 1)
                {
                    dSettings.DownloadVideoFormatIndex = 0;
                }
                formatCombo.SelectedIndex = dSettings.DownloadVideoFormatIndex;

                SetFilePathInTextBox(dSettings.DownloadSaveInPath);

                // This is checked after the format is set, because setting the format has just
                // rebuilt the resolution list that this count refers to.
                if (dSettings.DownloadQualityIndex > comboBoxResolution.Items.Count - 1)
                {
                    dSettings.DownloadQualityIndex = 0;
                }
                comboBoxResolution.SelectedIndex = dSettings.DownloadQualityIndex;
            }
            else
            {
                // With no saved settings, the installed UI culture and the Personal folder are
                // used.
                ci = System.Globalization.CultureInfo.InstalledUICulture;
                SetFilePathInTextBox();
                formatCombo.SelectedIndex = 0;
            }

            LanguageSelectedHandler(ci);
        }

        private void SetFilePathInTextBox()
        {
            SetFilePathInTextBox(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        }

        /// <summary>
        /// Keeps the text box and currentPath in step, so both hold the same folder.
        /// </summary>
        private void SetFilePathInTextBox(string path)
        {
            textBoxFolder.Text = path;
            currentPath = textBoxFolder.Text;
        }

        #endregion
        private Format GetSelectedFormat()
        {
            // Returns null when nothing is selected, and StartPicture_Click reports that to the
            // user.
            if(formatCombo.SelectedIndex == -1)
            {
                return null;
            }
            return (Format)formatCombo.Items[formatCombo.SelectedIndex];
        }

        private void StartPicture_Click(object sender, EventArgs e)
        {
            string filePath = currentPath;
            Format selectedFormat = GetSelectedFormat();
            Resolution resolution = GetResolution();

            // The checks run in order and stop at the first failure. An empty URL or a missing
            // folder makes the matching label blink, and a missing format shows a message box.
            if(string.Empty == url.Text)
            {
                Blink(urlLink);
                return;
            }

            if (filePath == string.Empty || !Directory.Exists(filePath))
            {
                Blink(destinationLink);
                return;
            }

            if (selectedFormat == null)
            {
                MessageBox.Show(ResourceDispatcher.Current.GetResourceValue("SelectCorrectFormatMessage"), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The resolution can be null and is passed as it is. checkBoxHd is hidden and
            // unchecked by HideHdCheckbox, so false is passed unless something else changes it.
            FormsContainer.Instance.Add("download", new Download(CheckForHttps(url.Text), selectedFormat, resolution, filePath, destinationFileName, checkBoxHd.Checked));   
            destinationFileName = "";
        }

        private string CheckForHttps(string url)
        {
            if (url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase))
            {
                url = "http://" + url.Remove(0, 8);
            }
            return url;
        }

        private Resolution GetResolution()
        {
            if(comboBoxResolution.SelectedIndex == -1)
            {
                return null;
            }
            return (Resolution)comboBoxResolution.Items[comboBoxResolution.SelectedIndex];
        }

        void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new AllaVik.Business.Taf.TafManager().OpenTafLink();
        }

        private void linkLabelSupportedSites_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinksMaster.OpenLink(LinksMaster.LinkTypes.SupportedSites);
        }

        private void DisableUpgradeLink()
        {
        }

        private void HideHdCheckbox()
        {
            checkBoxHd.Checked = false;
            checkBoxHd.Visible = false;
        }

        private void UpgradeClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the "upgradePage" value from the application settings with the shell.
            Process.Start(ConfigurationManager.AppSettings["upgradePage"]);
        }

        private void LanguageSelectedHandler(System.Globalization.CultureInfo ci)
        {
            ChangeLanguage(ci);

            // PopulateFormats resets the selection, so both indices are saved first. The format is
            // restored before the resolution because restoring the format rebuilds the resolution
            // list.
            int formatIndex = formatCombo.SelectedIndex;
            int resIndex = comboBoxResolution.SelectedIndex;

            // Refilled so that the localized prompt item at index 2 is shown in the new language.
            PopulateFormats();

            formatCombo.SelectedIndex = formatIndex;
            comboBoxResolution.SelectedIndex = resIndex;

            SetBuildNumber();
        }

        private void SetFileNameLinkClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The current name is pre-filled. Only OK replaces it, and a blank entry is refused by
            // the validator.
            InputBoxResult ret = InputBox.Show(ResourceDispatcher.Current.GetResourceValue("ProvideFileName"), 
                ResourceDispatcher.Current.GetResourceValue("ProvideFileNameTitle"), destinationFileName,
                new InputBoxValidatingHandler(SetFileNameBoxValidatingHandler));

            if(ret.OK)
            {
                destinationFileName = ret.Text;
            }
        }

        private void SetFileNameBoxValidatingHandler(object sender, InputBoxValidatingArgs e)
        {
            // Whitespace-only input counts as empty: the dialog stays open and shows the localized
            // "Required" message.
            if (e.Text.Trim().Length == 0)
            {
                e.Cancel = true;
                e.Message = ResourceDispatcher.Current.GetResourceValue("Required");
            }
        }

        private void TutorialClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string tutorialLink = ConfigurationManager.AppSettings["tutorialLink"];
            
            // The link does nothing when the "tutorialLink" setting is missing or empty.
            if (!string.IsNullOrEmpty(tutorialLink))
            {
                Process.Start(tutorialLink);
            }
        }

        private void UpdatesFoundHandler(object sender, EventArgs e)
        {
            // BeginInvoke queues the label change onto this form's UI thread, so the event can be
            // raised from any thread.
            BeginInvoke(new EventHandler(ShowUpdatesAvailable));
        }

        private void ShowUpdatesAvailable(object sender, EventArgs e)
        {
            linkLabelUpdates.Text = "Updates available";
        }

        private void CheckForUpdatesClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A false result from RunUpdater is shown to the user as an exclamation message.
            if(!new UpdatesManager().RunUpdater())
            {
                GMessageBox.ShowExclamation("Unable to launch Updater. Try re-installing the program.");
            }
        }
    }
}
