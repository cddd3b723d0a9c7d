/*
 * Checks the window's links. One is the file-name link with its dialog; the rest are links whose
 * click hands an address to the system. FileNameBox gives Ui.Handle a scripted answerer for the
 * file-name dialog, and it records what the dialog showed at each look. No browser or mail host is
 * present, so the address tests take the Win32Exception from Process.Start as proof that a link
 * tried to open its address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AllaVik.Business.Multimedia;
using AllaVik.Business.Tools;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class LinksTests
    {
        /// <summary>
        /// Answers the file-name box: shows what it holds, tries each text in turn, then cancels.
        /// </summary>
        private static Func<Form, bool> FileNameBox(List<string> seen, params string[] texts)
        {
            // step is captured by the returned lambda, so it keeps counting across the timer's
            // repeated looks at the same dialog.
            int step = 0;
            return box =>
            {
                TextBox text = box.Controls.OfType<TextBox>().Single();
                Label message = box.Controls.OfType<Label>().Last();
                // The first look records the prefilled name. Later looks record the last label,
                // where the dialog puts its message after refusing an entry.
                seen.Add(step == 0 ? text.Text : message.Text);
                // Once every text has been tried, the next look cancels, which closes the dialog.
                if (step == texts.Length)
                {
                    box.DialogResult = DialogResult.Cancel;
                    return true;
                }
                text.Text = texts[step++];
                // The first button is taken as the one that accepts the entry.
                Ui.Click(box.Controls.OfType<Button>().First());
                return true;
            };
        }

        [Fact]
        public void FileNameIsRequiredAndServesTheNextDownloadOnly()
        {
            using (VideoSite site = new VideoSite())
            using (Ui ui = new Ui())
            {
                string folder = Ui.NewFolder();
                FormsContainer form = DownloadTests.OpenStart(ui, site.Add("named.mp4", "Page title"), 1, 0, folder);
                LinkLabel setName = Ui.Find<LinkLabel>(form, "linkLabelSetFileName");
                List<string> seen = new List<string>();

                // The blank " " is refused and shows Required, and "Named clip" is then accepted.
                // The second opening has no texts, so it only records the name it shows, "Named
                // clip", and cancels.
                ui.Handle = FileNameBox(seen, " ", "Named clip");
                Ui.Click(setName);
                ui.Handle = FileNameBox(seen);
                Ui.Click(setName);
                Ui.Click(Ui.Find<PictureBox>(form, "startPicture"));
                Assert.True(ui.Pump(() => Ui.Page(form) is Complete));
                // After the download completes, the box opened again from the start page must be
                // empty, because a name serves one download only.
                form.Pop("start");
                Ui.Click(setName);

                Assert.Equal(new[] { "", ResourceDispatcher.Current.GetResourceValue("Required"), "Named clip", "" }, seen);
                // The saved file gets the chosen name plus the clip's own extension.
                Assert.Equal(new[] { "Named clip.mp4" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            }
        }

        /// <summary>
        /// Process.Start(address) is how the program hands an address to the browser or the mail
        /// client; neither host is here, so Mono answers "Cannot find the specified file".
        /// </summary>
        private static void AssertOpensAnAddress(Action click)
        {
            // Reflection wraps the error in TargetInvocationException, possibly more than once, so
            // the innermost exception is checked.
            Exception thrown = Assert.ThrowsAny<Exception>(click);
            while (thrown is TargetInvocationException)
            {
                thrown = thrown.InnerException;
            }
            Assert.IsType<Win32Exception>(thrown);
        }

        [Theory]
        [InlineData("start", "linkLabelSupportedSites")]
        [InlineData("start", "linkLabelTutorial")]
        [InlineData("start", "linkLabelUpgrade")]
        [InlineData("start", "tellFriendsLink")]
        [InlineData("download", "tellFriendsLink")]
        [InlineData("complete", "tellFriendsLink")]
        [InlineData("complete", "linkLabelEmailVideo")]
        public void LinkHandsItsAddressOn(string page, string link)
        {
            using (Ui ui = new Ui())
            {
                // Cancels any message box the page raises, so it cannot hold up the test.
                ui.Answer = DialogResult.Cancel;
                FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);
                if (page == "download")
                {
                    form.Add(page, new Download("http://www.example.com/1", FormatCollection.Instance[0], ResolutionCollection.Instance[0], Ui.NewFolder(), "", false));
                }
                if (page == "complete")
                {
                    form.Add(page, new Complete(Path.Combine(Ui.NewFolder(), "clip.avi"), "http://www.youtube.com/watch?v=abc"));
                }

                Control shown = Ui.Page(form);

                AssertOpensAnAddress(() => Ui.Click(Ui.Find<LinkLabel>(shown, link)));
                // The download's finder says the site is not supported, off the window's thread.
                Assert.True(page != "download" || ui.Pump(() => ui.Messages.Count > 0));
            }
        }

        [Fact]
        public void MoreFormatsEntryOpensItsLinkAndChoosesTheFirstFormat()
        {
            using (Ui ui = new Ui())
            {
                FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);
                ComboBox formats = Ui.Find<ComboBox>(form, "formatCombo");
                formats.SelectedIndex = 1;

                // Index 2 is the entry for more formats. Choosing it opens its link and falls back
                // to index 0, not to the earlier choice 1.
                AssertOpensAnAddress(() => formats.SelectedIndex = 2);
                Assert.Equal(0, formats.SelectedIndex);
            }
        }
    }
}
