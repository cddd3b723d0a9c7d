/*
 * UI tests of conversion that drive the real forms through the Ui helper and a local VideoSite,
 * plus direct tests of the ffmpeg-based converter and the movie utilities. Results are checked by
 * running ffprobe on the produced files, so ffmpeg and ffprobe must be on the path. Each test
 * writes into a fresh folder from Ui.NewFolder, so the files there can be counted exactly.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AllaVik.Business.Multimedia;
using AllaVik.Business.Tools;
using AllaVik.Shared.Data;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class ConvertTests
    {
        [Fact]
        public void DownloadInAnotherFormatIsConvertedThenCompleted()
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                string folder = Ui.NewFolder();
                FormsContainer form = DownloadTests.StartDownload(ui, site.Add("conv.flv", "Converted"), 0, folder);
                Label percent = Ui.Find<Label>(form, "percentLabel");
                Label remaining = Ui.Find<Label>(form, "labelRemaining");
                List<string> steps = new List<string>();
                // Pairs each percentage change with the remaining label's text at that moment,
                // tracing the download and then the conversion.
                percent.TextChanged += delegate { steps.Add(percent.Text + " " + remaining.Text); };

                // Pumps messages for up to 60 seconds until the Complete page shows.
                Assert.True(ui.Pump(() => Ui.Page(form) is Complete, 60000));

                string conversion = ResourceDispatcher.Current.GetResourceValue("Conversion");
                // The last recorded step must be 100% with the conversion text.
                Assert.Equal("100% " + conversion, steps.Last());
                // From the first step labelled as conversion onward, every percentage is at least
                // 85, so conversion fills the end of the bar.
                Assert.All(steps.SkipWhile(s => !s.EndsWith(conversion)), s => Assert.True(int.Parse(s.Split('%')[0]) >= 85));
                // Only the converted file remains, named after the title with the AVI extension.
                Assert.Equal(new[] { "Converted.avi" }, Directory.GetFiles(folder).Select(Path.GetFileName));
                Assert.Contains("mpeg4", Probe(Path.Combine(folder, "Converted.avi")));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void CompletePageOpensTheVideoOrSaysWhyNotAndStartsAgain()
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                string folder = Ui.NewFolder();
                FormsContainer form = DownloadTests.OpenStart(ui, site.Add("done.mp4", "Done"), 1, 2, folder);
                Start start = (Start)Ui.Page(form);
                Ui.Click(Ui.Find<PictureBox>(form, "startPicture"));
                Assert.True(ui.Pump(() => Ui.Page(form) is Complete));
                PictureBox open = Ui.Find<PictureBox>(form, "openVideoPicture");
                PictureBox ringtone = Ui.Find<PictureBox>(form, "makeRingtonePicture");

                // With the file present, the ringtone picture opens the ringtone maker with its
                // button enabled, which happens only after SourceFileName accepted the file.
                Ui.Click(ringtone);
                Assert.IsType<RingtoneMaker.RingtoneMakerControl>(Ui.Page(form));
                Assert.True(Ui.Page(form).Controls.OfType<Button>().Single().Enabled);
                form.Pop("complete");
                // No program here opens a video, and there is no Windows Media Player to fall back on.
                Ui.Click(open);
                // With the file deleted, the open and ringtone pictures report the missing file
                // instead.
                File.Delete(Path.Combine(folder, "Done.mp4"));
                Ui.Click(open);
                form.Pop("complete");
                Ui.Click(ringtone);
                // The messages come in click order: the failed open, then the two missing-file
                // reports.
                Assert.Equal(new[] { "Can't open video", "Video file doesn't exist", "Video file doesn't exist to import in ringtone maker." }, ui.Messages);

                // Start new returns the same Start page object, with the earlier format,
                // resolution and folder still selected.
                Ui.Click(Ui.Find<PictureBox>(form, "startNewPicture"));
                Assert.Same(start, Ui.Page(form));
                Assert.Equal(1, Ui.Find<ComboBox>(form, "formatCombo").SelectedIndex);
                Assert.Equal(2, Ui.Find<ComboBox>(form, "comboBoxResolution").SelectedIndex);
                Assert.Equal(folder, Ui.Find<TextBox>(form, "textBoxFolder").Text);
            }
        }

        [Fact]
        public void MovieInfoIsReadFromFfmpegsDescription()
        {
            string folder = Ui.NewFolder();
            VideoSite.MakeClip(Path.Combine(folder, "clip.flv"), 1);
            // Makes a one-second 320x180 video at 25 fps with no audio track.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -f lavfi -i testsrc=size=320x180:rate=25 -t 1 \"" + Path.Combine(folder, "mute.mp4") + "\"") { UseShellExecute = false }).WaitForExit();
            Converter converter = new Converter11();

            FlvMovieInfo clip = converter.GetFlvMovieInfo(Path.Combine(folder, "clip.flv"));
            FlvMovieInfo mute = converter.GetFlvMovieInfo(Path.Combine(folder, "mute.mp4"));

            // The VideoSite clip is expected at 160x120 and 10 fps with audio; the generated video
            // has no audio.
            Assert.Equal(new object[] { "160x120", 10f, true }, new object[] { clip.Size, clip.Fps, clip.AudioStreamExists });
            Assert.Equal(new object[] { "320x180", 25f, false }, new object[] { mute.Size, mute.Fps, mute.AudioStreamExists });
            Assert.Matches(@"^-b \d+k$", clip.BitrateCommand);
            // A requested size keeps its width and takes the source's proportions.
            Assert.Equal("-s 640x360 -r 15", MovieUtilities.GetNormalizedResolution("-s 640x480 -r 15", mute.Size));
            // Without a source size, the requested options come back unchanged.
            Assert.Equal("-s 640x480", MovieUtilities.GetNormalizedResolution("-s 640x480", ""));
            Assert.Equal(200, MovieUtilities.GetBitrateFromCommand("-b 200k"));
            Assert.Equal(0, MovieUtilities.GetBitrateFromCommand(""));
            // A bitrate replaced with 64 becomes "-b 64k" and is inserted into the codec options.
            // An empty command stays empty.
            Assert.Equal(" -vcodec mpeg4 -b 64k ", MovieUtilities.InsertBitrate(" -vcodec mpeg4 ", MovieUtilities.ReplaceBitrateInCommandString("-b 200k", 64)));
            Assert.Equal("", MovieUtilities.InsertBitrate("", "-b 200k"));
        }

        [Fact]
        public void ConvertingInPlaceWritesTheResultBesideTheInput()
        {
            string folder = Ui.NewFolder();
            VideoSite.MakeClip(Path.Combine(folder, "clip.mp4"), 1);
            Converter11 converter = new Converter11 { Format = FormatCollection.Instance.GetById(2), Resolution = new Resolution("Small", "-s 80x60") };
            // Input and output are the same backslash path; the result must then appear as
            // clip_result.mp4 beside the input.
            converter.InputFile = converter.OutputFile = folder.Replace('/', '\\') + "\\clip.mp4";
            System.Threading.ManualResetEvent ended = new System.Threading.ManualResetEvent(false);
            converter.ConvertationEnded += delegate { ended.Set(); };

            // The test waits on ConvertationEnded for up to 30 seconds.
            converter.Convert(false);

            Assert.True(ended.WaitOne(30000));
            // Format 2 is MP4 with libx264, so the probe must report h264.
            Assert.Contains("h264", Probe(Path.Combine(folder, "clip_result.mp4")));
        }

        /// <summary>
        /// The codecs of the file's streams, as ffprobe reads them.
        /// </summary>
        public static string Probe(string file)
        {
            // Prints one line per stream with its codec name and duration. A non-zero exit fails
            // the test.
            Process probe = Process.Start(new ProcessStartInfo("ffprobe", "-v error -show_entries stream=codec_name,duration -of csv=p=0 \"" + file + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read before WaitForExit, so a full output pipe can't block the process.
            string output = probe.StandardOutput.ReadToEnd();
            probe.WaitForExit();
            Assert.Equal(0, probe.ExitCode);
            return output;
        }
    }
}
