/*
 * Covers the ringtone mode. A start given an address and -ringtone downloads from the local
 * VideoSite and converts the clip to ringtone.mp3 in the application-data folder. It then makes
 * the part chosen in the two numeric boxes. ConvertTests.Probe reads the format and duration of
 * the files made. The control test checks that the length is held to the maximum passed to the
 * constructor and that a file without video is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RingtoneMaker;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class RingtoneTests
    {
        [Fact]
        public void RingtoneStartDownloadsThenMakesTheChosenPart()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                string url = site.Add("ring.flv", "Ring");
                ui.RunMain(new[] { url, "-ringtone" }, form =>
                {
                    // Download and conversion can be slow, hence the 60-second limit.
                    Assert.True(ui.Pump(() => Ui.Page(form) is RingtoneMakerControl, 60000));
                    Assert.Contains("mp3", ConvertTests.Probe(Path.Combine(folder, "ringtone.mp3")));
                    NumericUpDown[] boxes = Ui.Page(form).Controls.OfType<NumericUpDown>().ToArray();
                    // Text is set, as typing would, rather than Value.
                    boxes[0].Text = "2";
                    boxes[1].Text = "2";

                    Ui.Click(Ui.Page(form).Controls.OfType<Button>().Single());

                    Assert.True(ui.Pump(() => ui.Messages.Count > 0, 30000));
                });
                string ringtone = Path.Combine(folder, "ringtone_ringtone.mp3");
                Assert.Equal(new[] { "Your ringtone is ready: " + ringtone }, ui.Messages);
                // The probe's second comma field is the duration in seconds. It is parsed with the
                // invariant culture, so the decimal point reads the same in every locale.
                double seconds = double.Parse(ConvertTests.Probe(ringtone).Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(seconds, 0.9, 1.2);
            }
        }

        [Fact]
        public void RingtoneOnlyStartShowsAnEmptyStartPageWithoutUpdateCheck()
        {
            using (Ui ui = new Ui())
            {
                ui.RunMain(new[] { "ringtoneOnly" }, form =>
                {
                    Assert.IsType<Start>(Ui.Page(form));
                    Assert.Equal("", Ui.Find<TextBox>(form, "url").Text);
                    // updatesTimer stays null, so no update check is scheduled in this mode.
                    Assert.Null(typeof(FormsContainer).GetField("updatesTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                });
            }
        }

        [Fact]
        public void LengthIsHeldToTheMaximumAndAnUnreadableFileIsRefused()
        {
            string folder = Ui.NewFolder();
            VideoSite.MakeClip(Path.Combine(folder, "clip.flv"), 3);
            File.WriteAllText(Path.Combine(folder, "text.flv"), "no video");
            RingtoneMakerControl maker = new RingtoneMakerControl(2);
            NumericUpDown length = maker.Controls.OfType<NumericUpDown>().Last();

            maker.SourceFileName = Path.Combine(folder, "clip.flv");
            // A 3-second clip with a maximum of 2 starts the length at 2, and setting 3 is held
            // back to 2.
            Assert.Equal(2, length.Value);
            length.Value = 3;
            Assert.Equal(2, length.Value);

            // A file holding no video makes the setter throw.
            Assert.ThrowsAny<Exception>(() => maker.SourceFileName = Path.Combine(folder, "text.flv"));
        }
    }
}
