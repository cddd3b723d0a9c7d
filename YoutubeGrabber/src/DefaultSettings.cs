namespace YoutubeGrabber
{
    /// <summary>
    /// Holds the selected download format, quality, path and language
    /// </summary>
    public class DefaultSettings
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DefaultSettings()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="downloadVideoFormatIndex"></param>
        /// <param name="downloadQualityIndex"></param>
        /// <param name="downloadSaveInPath"></param>
        /// <param name="culture"></param>
        public DefaultSettings(int downloadVideoFormatIndex, int downloadQualityIndex, string downloadSaveInPath, string culture)
        {
            // The values are stored as given with no range check, so the indexes can point past
            // the available choices.
            this.downloadVideoFormatIndex = downloadVideoFormatIndex;
            this.downloadQualityIndex = downloadQualityIndex;
            this.downloadSaveInPath = downloadSaveInPath;
            this.culture = culture;
        }

        /// <summary>
        /// The format and quality indexes start at the first choice when the default constructor is
        /// used.
        /// </summary>
        int downloadVideoFormatIndex = 0;
        /// <summary>
        /// download format
        /// </summary>
        public int DownloadVideoFormatIndex
        {
            get { return downloadVideoFormatIndex; }
            set { downloadVideoFormatIndex = value; }
        }

        int downloadQualityIndex = 0;
        /// <summary>
        /// download quality
        /// </summary>
        public int DownloadQualityIndex
        {
            get { return downloadQualityIndex; }
            set { downloadQualityIndex = value; }
        }

        /// <summary>
        /// A null path means no folder has been chosen; the default constructor leaves it null.
        /// </summary>
        private string downloadSaveInPath = null;
        /// <summary>
        /// download path
        /// </summary>
        public string DownloadSaveInPath
        {
            get { return downloadSaveInPath; }
            set { downloadSaveInPath = value; }
        }

        /// <summary>
        /// The culture is kept as a name string and is null unless it is set.
        /// </summary>
        private string culture;
        /// <summary>
        /// language
        /// </summary>
        public string Culture
        {
            get { return culture; }
            set { culture = value; }
        }
    }
}
