/*
 * Cuts a stretch of a media file into an mp3 ringtone. Setting SourceFileName asks ffmpeg to
 * describe the file, keeps the longest duration reported and bounds the start and length boxes by
 * it; only then is the make button enabled. The make click builds a Converter11 with the MP3
 * format and a Resolution whose options are ffmpeg's start and duration flags, then runs the
 * conversion. The output is written as "_ringtone.mp3" next to the source. The end handler, run on
 * the UI thread, re-enables the button and tells the user where the file is.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AllaVik.Business.Controls;
using AllaVik.Business.FFMpeg;
using AllaVik.Business.Multimedia;
using AllaVik.Shared.Utilities;
using ErrorHandler;

namespace RingtoneMaker
{
    /// <summary>
    /// Makes a ringtone of a media file: an mp3 of the part the user chooses, at most the
    /// constructor's seconds long, written beside the file.
    /// </summary>
    public class RingtoneMakerControl : UserControl
    {
        /// <summary>
        /// Upper bound in seconds for the length box. LengthChangedHandler enforces it, and it is
        /// also the default length.
        /// </summary>
        private readonly int maximumSeconds;
        private readonly Label fileLabel = new Label();
        private readonly NumericUpDown startBox = new NumericUpDown();
        private readonly NumericUpDown lengthBox = new NumericUpDown();
        private readonly Button makeButton = new Button();
        /// <summary>
        /// Null until SourceFileName succeeds. MakeClickHandler needs it, and the disabled button
        /// keeps it from running before then.
        /// </summary>
        private string sourceFileName;

        public RingtoneMakerControl(int maximumSeconds)
        {
            this.maximumSeconds = maximumSeconds;
            Size = new Size(300, 466);
            BackColor = Color.FromArgb(0, 0, 64);
            ForeColor = Color.White;

            AddLabel("Ringtone maker", 10);
            fileLabel.SetBounds(10, 34, 280, 32);
            AddLabel("Starts at second:", 82);
            startBox.SetBounds(170, 80, 80, 20);
            AddLabel("Lasts (seconds, at most " + maximumSeconds + "):", 112);
            lengthBox.SetBounds(170, 110, 80, 20);
            // Minimum 1, so a ringtone is never zero seconds long.
            lengthBox.Minimum = 1;
            lengthBox.ValueChanged += LengthChangedHandler;
            makeButton.Text = "Make ringtone";
            makeButton.ForeColor = Color.Black;
            makeButton.BackColor = SystemColors.Control;
            makeButton.SetBounds(90, 150, 120, 28);
            makeButton.Enabled = false;
            makeButton.Click += MakeClickHandler;
            Controls.AddRange(new Control[] { fileLabel, startBox, lengthBox, makeButton });
        }

        /// <summary>
        /// Reads the file's length through ffmpeg; a file ffmpeg can't read throws.
        /// </summary>
        public string SourceFileName
        {
            set
            {
                double duration = 0;
                // Every line of ffmpeg's description is parsed and the largest duration any line
                // yields is kept, so line order does not matter.
                foreach (string line in new Converter11().GetFFmpegDescription(value).Split('\n'))
                {
                    duration = Math.Max(duration, FFMpegUtilities.GetInputMovieDuration(line.TrimEnd('\r')));
                }
                // Throwing before any assignment leaves the previous file and box bounds in place.
                if (duration == 0)
                {
                    throw new NonCriticalException("ffmpeg can't read " + value);
                }

                sourceFileName = value;
                fileLabel.Text = FileManager.GetFileNameWithoutFolderNorExtension(value);
                // A 12.4-second file allows starts from 0 to 12 and lengths up to 13. With a
                // maximum of 30, the length then defaults to 13.
                startBox.Maximum = (decimal)Math.Floor(duration);
                startBox.Value = 0;
                lengthBox.Maximum = Math.Max(1, (decimal)Math.Ceiling(duration));
                // Setting Value raises ValueChanged, so LengthChangedHandler also checks this
                // default.
                lengthBox.Value = Math.Min(maximumSeconds, lengthBox.Maximum);
                makeButton.Enabled = true;
            }
        }

        /// <summary>
        /// A ringtone lasts at most the maximum: a longer length is held to it.
        /// </summary>
        private void LengthChangedHandler(object sender, EventArgs e)
        {
            if (lengthBox.Value > maximumSeconds)
            {
                // Setting Value raises ValueChanged again, but the new value passes the check, so
                // the handler runs only once more.
                lengthBox.Value = maximumSeconds;
            }
        }

        private void MakeClickHandler(object sender, EventArgs e)
        {
            // Value is first brought in line with the typed text (see Shown), so the command uses
            // the numbers the user sees.
            startBox.Value = Shown(startBox);
            lengthBox.Value = Shown(lengthBox);
            Converter11 converter = new Converter11();
            converter.Format = FormatCollection.Instance.GetById(6);
            // With a start of 5 and a length of 20, the options are "-ss 5 -t 20". The Resolution
            // slot carries them to the converter.
            converter.Resolution = new Resolution("Ringtone", "-ss " + startBox.Value + " -t " + lengthBox.Value);
            converter.InputFile = sourceFileName;
            // The output path is built with backslashes, which is why the end message converts
            // them to the platform separator.
            converter.OutputFile = FileManager.GetFileFolder(sourceFileName) + "\\" + FileManager.GetFileNameWithoutFolderNorExtension(sourceFileName) + "_ringtone.mp3";
            converter.ConvertationEnded += ConvertationEndedHandler;
            // Stays disabled until the conversion ends, so a second click can't start another
            // conversion onto the same output.
            makeButton.Enabled = false;
            converter.Convert(false);
        }

        private void ConvertationEndedHandler(object sender, EventArgs e)
        {
            // The event can arrive on another thread. BeginInvoke reruns this handler on the
            // control's thread before it touches controls.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ConvertationEndedHandler), sender, e);
                return;
            }
            makeButton.Enabled = true;
            GMessageBox.ShowInfo("Your ringtone is ready: " + ((Converter)sender).OutputFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The number the box shows, within its bounds: Mono's NumericUpDown drops the first edit
        /// after a value the control set itself, and keeps the old Value.
        /// </summary>
        private static decimal Shown(NumericUpDown box)
        {
            decimal shown;
            // Text "7" in a box bounded 0–5 gives 5. Text that doesn't parse keeps the current
            // Value.
            return decimal.TryParse(box.Text, out shown) ? Math.Max(box.Minimum, Math.Min(box.Maximum, shown)) : box.Value;
        }

        private void AddLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(10, top, 160, 20);
            Controls.Add(label);
        }
    }
}
