/*
 * Holds settings for one movie as a set of values that can be changed at any time: an id, a frame
 * rate, two flags and two strings. Each value is a private field behind a plain get/set property,
 * with no checks and no defaults beyond the language's own.
 */
namespace AllaVik.Shared.Data
{
    public class FlvMovieInfo
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Stored as a float, so fractional frame rates are kept as given; nothing here rejects
        /// zero or negative values.
        /// </summary>
        private float fps;

        public float Fps
        {
            get { return fps; }
            set { fps = value; }
        }

        private bool audioStreamExists;

        public bool AudioStreamExists
        {
            get { return audioStreamExists; }
            set { audioStreamExists = value; }
        }

        private bool enableAACFix;

        public bool EnableAACFix
        {
            get { return enableAACFix; }
            set { enableAACFix = value; }
        }

        /// <summary>
        /// Kept as a raw string that is not parsed or checked, so callers must agree on its format.
        /// </summary>
        private string size;

        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        private string bitrateCommand;

        public string BitrateCommand
        {
            get { return bitrateCommand; }
            set { bitrateCommand = value; }
        }
    }
}
