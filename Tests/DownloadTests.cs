/*
 * End-to-end tests of the download flow. Each test serves clips from a local VideoSite and saves
 * default settings so the Start page opens with a given format, resolution and folder. It then
 * clicks through the pages and pumps messages until the expected page appears. Messages the
 * program shows are collected in ui.Messages, and dialogs are answered through ui.Answer or
 * ui.Handle. ConvertTests reuses the static helpers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AllaVik.Business.Tools;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Opens the Start page on that address with the format and folder chosen, and clicks the
        /// start picture.
        /// </summary>
        public static FormsContainer StartDownload(Ui ui, string url, int formatIndex, string folder)
        {
            // Always resolution index 0.
            FormsContainer form = OpenStart(ui, url, formatIndex, 0, folder);
            Ui.Click(Ui.Find<PictureBox>(form, "startPicture"));
            // Clicking start must lead straight to the Download page.
            Assert.IsType<Download>(Ui.Page(form));
            return form;
        }

        /// <summary>
        /// The Start page on that address, with the format, resolution and folder of the settings.
        /// </summary>
        public static FormsContainer OpenStart(Ui ui, string url, int formatIndex, int resolutionIndex, string folder)
        {
            // Saved before opening, so the Start page reads these settings.
            XmlUtilities.SaveDefaultSettings(new DefaultSettings(formatIndex, resolutionIndex, folder, ""));
            return ui.Open(url, FormsContainer.StartType.Normal);
        }

        /// <summary>
        /// Records every text the control shows from now on, in order. The list grows while
        /// messages are pumped.
        /// </summary>
        public static List<string> Record(Control label)
        {
            List<string> texts = new List<string>();
            label.TextChanged += delegate { texts.Add(label.Text); };
            return texts;
        }

        [Fact]
        public void DownloadShowsTheClipAndSavesItUnderItsName()
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                // The title contains a colon, which the saved file name replaces with an
                // underscore.
                string url = site.Add("abc.mp4", "My clip: part 1");
                string folder = Ui.NewFolder();
                FormsContainer form = StartDownload(ui, url, 1, folder);
                List<string> sizes = Record(Ui.Find<Label>(form, "sizeValue"));
                List<string> times = Record(Ui.Find<Label>(form, "labelRemaining"));

                Assert.True(ui.Pump(() => Ui.Page(form) is Complete));

                Assert.Equal("My clip: part 1", Ui.Find<Label>(form, "labelName").Text);
                Assert.Equal("A clip made for the test.", Ui.Find<Label>(form, "labelDescription").Text);
                long length = new FileInfo(Path.Combine(site.Folder, "abc.mp4")).Length;
                // The size is shown in whole kilobytes of 1000 bytes, so a 123,456-byte file shows
                // "123 Kb".
                Assert.Contains(length / 1000 + " Kb", sizes);
                // At least one remaining-time text ends with " minutes".
                Assert.Contains(times, t => t.EndsWith(" minutes"));
                // Already the format's extension: nothing was converted.
                Assert.Equal(length, new FileInfo(Directory.GetFiles(folder).Single()).Length);
                Assert.Equal("My clip_ part 1.mp4", Path.GetFileName(Directory.GetFiles(folder).Single()));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void CancelWaitsForTheDownloadThenStopsIt()
        {
            using (VideoSite site = new VideoSite(20000))
            using (Ui ui = new Ui())
            {
                string folder = Ui.NewFolder();
                FormsContainer form = StartDownload(ui, site.Add("slow.mp4", "Slow clip", 4), 1, folder);
                Download download = (Download)Ui.Page(form);
                LinkLabel cancel = Ui.Find<LinkLabel>(form, "linkLabelCancel");

                // A cancel before any data arrives only shows the can't-cancel message and leaves
                // the download running.
                Ui.Click(cancel);
                Assert.Equal(new[] { ResourceDispatcher.Current.GetResourceValue("CantCancelMessage") }, ui.Messages);

                // Once a size appears, cancel works: the cancel message is shown and the Start
                // page returns.
                Assert.True(ui.Pump(() => Ui.Find<Label>(form, "sizeValue").Text != ""));
                Ui.Click(cancel);
                Assert.Equal(ResourceDispatcher.Current.GetResourceValue("CancelDownloadMessage"), ui.Messages[1]);
                Assert.IsType<Start>(Ui.Page(form));
                // Three seconds later the page is still Start, so the stopped download never goes
                // on to Complete.
                ui.Wait(3000);
                Assert.IsType<Start>(Ui.Page(form));
                // The saved file is shorter than the source, so the transfer really stopped.
                Assert.True(new FileInfo(Path.Combine(site.Folder, "slow.mp4")).Length > new FileInfo(Path.Combine(folder, "Slow clip.mp4")).Length);
            }
        }

        [Fact]
        public void PageWithTwoQualitiesLetsTheUserPickOne()
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                site.Add("two.360p.mp4", "Two qualities", 2);
                string url = site.Add("two.720p.mp4", "Two qualities", 4);
                string offered = null;
                // Answers the quality dialog: records the offered names, selects the second one
                // and closes with OK.
                ui.Handle = f =>
                {
                    ListBox list = f.Controls.OfType<ListBox>().Single();
                    offered = string.Join(" ", list.Items.Cast<object>());
                    list.SelectedIndex = 1;
                    f.DialogResult = DialogResult.OK;
                    return true;
                };
                string folder = Ui.NewFolder();
                FormsContainer form = StartDownload(ui, url, 1, folder);

                Assert.True(ui.Pump(() => Ui.Page(form) is Complete));
                // The qualities are offered in the order added, 360p then 720p. Index 1 picked
                // 720p, which the file length confirms.
                Assert.Equal("360p 720p", offered);
                Assert.Equal(new FileInfo(Path.Combine(site.Folder, "two.720p.mp4")).Length, new FileInfo(Path.Combine(folder, "Two qualities.mp4")).Length);
            }
        }

        [Fact]
        public void LinkRelativeToThePageIsDownloadedFromTheSecondLookup()
        {
            using (VideoSite site = new VideoSite(0, true))
            using (Ui ui = new Ui())
            {
                string folder = Ui.NewFolder();
                FormsContainer form = StartDownload(ui, site.Add("rel.mp4", "Relative"), 1, folder);

                Assert.True(ui.Pump(() => Ui.Page(form) is Complete));
                // Equal lengths show the relative link was resolved and fetched in full.
                Assert.Equal(new FileInfo(Path.Combine(site.Folder, "rel.mp4")).Length, new FileInfo(Path.Combine(folder, "Relative.mp4")).Length);
            }
        }

        [Theory]
        [InlineData("http://www.example.com/videos/1", "SiteNotSupportedMessage")]
        [InlineData("http://www.youtube.com/watch?v=missing", "MovieNotFoundMessage")]
        public void AddressWithoutVideoTellsWhyAndGoesBackToStart(string url, string message)
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                ui.Answer = DialogResult.Cancel;
                FormsContainer form = StartDownload(ui, url, 0, Ui.NewFolder());

                Assert.True(ui.Pump(() => ui.Messages.Count > 0 && Ui.Page(form) is Start));
                Assert.Equal(new[] { ResourceDispatcher.Current.GetResourceValue(message) }, ui.Messages);
            }
        }

        [Fact]
        public void ExtendedOnlySiteAsksForTheUpgrade()
        {
            using (Ui ui = new Ui())
            {
                ui.Answer = DialogResult.Cancel;
                // No VideoSite is used: the address is refused on its site alone.
                FormsContainer form = StartDownload(ui, "http://vimeo.com/123", 0, Ui.NewFolder());

                Assert.True(ui.Pump(() => ui.Messages.Count > 0 && Ui.Page(form) is Start));
                // The upgrade message takes the site's name as its format argument.
                Assert.Equal(new[] { string.Format(ResourceDispatcher.Current.GetResourceValue("UpgradeMessage"), "Vimeo") }, ui.Messages);
            }
        }

        [Fact]
        public void SecondLookupGivesTheBestQualityAsAbsoluteAddress()
        {
            using (VideoSite site = new VideoSite())
            {
                site.Add("hq.360p.mp4", "Two qualities", 1);
                string url = site.Add("hq.720p.mp4", "Two qualities", 1);

                // FindHQ picks 720p and Find keeps 360p, both returned as absolute addresses on
                // the site's host.
                Assert.Equal("http://www.youtube.com/videos/hq.720p.mp4", MovieFinder.External.WebFinder.Current.FindHQ(url).MovieUrl);
                Assert.Equal("http://www.youtube.com/videos/hq.360p.mp4", MovieFinder.External.WebFinder.Current.Find(url).MovieUrl);
            }
        }
    }
}
