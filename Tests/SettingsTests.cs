/*
 * Checks that the start page's format, resolution and folder choices are saved and read back on
 * the next run. It also checks that bad saved settings fall back to the first entries, and that
 * switching language changes texts but keeps the choices. Choices reads the three controls as
 * strings so runs compare as arrays. Tests delete or overwrite the settings file first because it
 * lives in the user's local data folder and outlasts each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AllaVik.Business.Tools;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class SettingsTests
    {
        private static string[] Choices(Form form)
        {
            return new[]
            {
                Ui.Find<ComboBox>(form, "formatCombo").SelectedIndex.ToString(), Ui.Find<ComboBox>(form, "comboBoxResolution").SelectedIndex.ToString(),
                Ui.Find<TextBox>(form, "textBoxFolder").Text
            };
        }

        [Fact]
        public void ChoicesAreKeptBetweenRuns()
        {
            // Starts without a file so the defaults cannot come from an earlier test.
            File.Delete(Ui.SettingsFile);
            string folder = Ui.NewFolder();
            using (Ui ui = new Ui())
            {
                FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);
                Ui.Find<ComboBox>(form, "formatCombo").SelectedIndex = 1;
                Ui.Find<ComboBox>(form, "comboBoxResolution").SelectedIndex = 1;
                Ui.Find<TextBox>(form, "textBoxFolder").Text = folder;
                // Browse opens a dialog, answered OK here. The typed folder is still what gets
                // saved.
                ui.Handle = dialog => { dialog.DialogResult = DialogResult.OK; return true; };
                Ui.Click(Ui.Find<Button>(form, "buttonBrowse"));
                // Closing the window writes the settings file that the next Open reads.
                form.Close();
                Assert.True(File.Exists(Ui.SettingsFile));

                Assert.Equal(new[] { "1", "1", folder }, Choices(ui.Open("", FormsContainer.StartType.Normal)));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BadSettingsGiveTheFirstChoices(bool unreadable)
        {
            string folder = Ui.NewFolder();
            // The expected result is 0 for both index 5 and index 9, while the valid folder is
            // kept.
            XmlUtilities.SaveDefaultSettings(new DefaultSettings(5, 9, folder, ""));
            if (unreadable)
            {
                // Unparseable XML is discarded whole. The folder falls back to Personal, and the
                // file is gone afterwards.
                File.WriteAllText(Ui.SettingsFile, "<not settings");
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            using (Ui ui = new Ui())
            {
                FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);

                Assert.Equal(new[] { "0", "0", folder }, Choices(form));
                Assert.Equal(!unreadable, File.Exists(Ui.SettingsFile));
            }
        }

        [Fact]
        public void SecondLanguageChangesTextsKeepsChoicesAndComesBack()
        {
            XmlUtilities.SaveDefaultSettings(new DefaultSettings(1, 2, Ui.NewFolder(), ""));
            try
            {
                using (Ui ui = new Ui())
                {
                    FormsContainer form = ui.Open("", FormsContainer.StartType.Normal);
                    string[] choices = Choices(form);

                    // The de link switches to the German resources without touching the chosen
                    // values.
                    Ui.Click(Ui.Find<LinkLabel>(form, "de"));

                    Assert.Equal("Adresse der Videoseite:", Ui.Find<Label>(form, "urlLink").Text);
                    Assert.Equal("Umwandlung", ResourceDispatcher.Current.GetResourceValue("Conversion"));
                    Assert.Equal("Weitere Formate...", Ui.Find<ComboBox>(form, "formatCombo").Items[2]);
                    Assert.Equal(choices, Choices(form));
                    form.Close();

                    // A new window still opens in German, which shows the language choice was
                    // saved.
                    form = ui.Open("", FormsContainer.StartType.Normal);
                    Assert.Equal("Adresse der Videoseite:", Ui.Find<Label>(form, "urlLink").Text);
                    Ui.Click(Ui.Find<LinkLabel>(form, "en"));
                    Assert.Equal("Video page address:", Ui.Find<Label>(form, "urlLink").Text);
                }
            }
            finally
            {
                // Removed so the saved language does not carry into other tests.
                File.Delete(Ui.SettingsFile);
            }
        }
    }
}
