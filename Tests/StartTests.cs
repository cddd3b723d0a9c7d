/*
 * Checks what the start page shows when it opens. That covers the address taken from the arguments
 * or from the browser, the format and resolution lists, the default folder and build label, and
 * the blink that marks a missing choice when the start picture is clicked. Tests run Main through
 * Ui.RunMain when the arguments matter and build the window with Ui.Open otherwise.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AllaVik.Business.Multimedia;
using AllaVik.Business.Tools;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("link")]
        public void StartWithoutAddressOpensStartPageWithBrowserAddress(string argument)
        {
            using (Ui ui = new Ui())
            {
                // No argument and the word link behave alike: both take the address from the
                // active browser window.
                ui.RunMain(argument == null ? new string[0] : new[] { argument }, form =>
                {
                    Assert.Equal(ConfigurationManager.AppSettings["appName"], form.Text);
                    Assert.IsType<Start>(Ui.Page(form));
                    // The expected value is read at test time, so the check holds whatever the
                    // browser reports, an empty address included.
                    Assert.Equal(IEutilities.GetActiveIEUrl(), Ui.Find<TextBox>(form, "url").Text);
                });
            }
        }

        [Fact]
        public void StartWithAddressPutsItInTheBox()
        {
            using (Ui ui = new Ui())
            {
                ui.RunMain(new[] { "http://www.youtube.com/watch?v=abc" }, form =>
                    Assert.Equal("http://www.youtube.com/watch?v=abc", Ui.Find<TextBox>(form, "url").Text));
            }
        }

        [Fact]
        public void StartPageOffersFormatsResolutionsFolderAndBuild()
        {
            File.Delete(Ui.SettingsFile);
            using (Ui ui = new Ui())
            {
                FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);
                ComboBox formats = Ui.Find<ComboBox>(form, "formatCombo");
                ComboBox resolutions = Ui.Find<ComboBox>(form, "comboBoxResolution");

                // Two formats come first, then the resource text for the entry that enables more.
                Assert.Equal(new object[] { FormatCollection.Instance[0], FormatCollection.Instance[1], ResourceDispatcher.Current.GetResourceValue("EnableAdditionalFormats") },
                    formats.Items.Cast<object>().ToArray());
                // Cleared first, so the items checked below must come from the format change
                // refilling the list.
                resolutions.Items.Clear();
                formats.SelectedIndex = 1;
                Assert.Equal(ResolutionCollection.Instance.ToArray(), resolutions.Items.Cast<object>().ToArray());

                // With no settings file, the folder is the user's Personal folder.
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Ui.Find<TextBox>(form, "textBoxFolder").Text);
                Assert.Equal("Build: " + typeof(Start).Assembly.GetName().Version, Ui.Find<Label>(form, "labelBuildNo").Text);

                string dialog = null;
                // Records the dialog's title, then cancels it.
                ui.Handle = f => { dialog = f.Text; f.DialogResult = DialogResult.Cancel; return true; };
                Ui.Click(Ui.Find<Button>(form, "buttonBrowse"));
                Assert.Contains("Folder", dialog);
            }
        }

        [Theory]
        [InlineData("", "urlLink")]
        [InlineData("http://www.youtube.com/watch?v=abc", "destinationLink")]
        public void StartPictureBlinksTheMissingChoice(string url, string label)
        {
            // A folder that does not exist makes the destination the missing choice once an
            // address is given.
            XmlUtilities.SaveDefaultSettings(new DefaultSettings(0, 0, "/no/such/folder", ""));
            using (Ui ui = new Ui())
            {
                FormsContainer form = ui.Open(url, FormsContainer.StartType.Normal);
                // Set again after opening, because an empty start address is replaced by the
                // browser's one.
                Ui.Find<TextBox>(form, "url").Text = url;
                Label blinking = Ui.Find<Label>(form, label);

                Ui.Click(Ui.Find<PictureBox>(form, "startPicture"));

                // The missing choice's label turns OrangeRed, and the page stays on Start.
                Assert.True(ui.Pump(() => blinking.ForeColor == System.Drawing.Color.OrangeRed, 2000));
                Assert.IsType<Start>(Ui.Page(form));
            }
        }
    }
}
