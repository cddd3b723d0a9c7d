/*
 * Runs the real program in its own application domain against update files written to a shared
 * common-data folder, and checks what it shows and does. Each test writes the offer file, and
 * sometimes the settings file pointing at a copied updater script, before a fresh ProgramDomain
 * starts the program or asks UpdatesManager directly. Dispose deletes the whole folder, so every
 * test starts with neither file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using YoutubeGrabber;
using YoutubeGrabber.Updates;

namespace Tests
{
    /// <summary>
    /// Runs the program in a domain of its own, whose entry assembly is YoutubeGrabber.exe, so that
    /// Application.ProductVersion is the program's.
    /// </summary>
    public class ProgramDomain : MarshalByRefObject
    {
        public static ProgramDomain Create()
        {
            // ApplicationBase and the program's own config file make settings and assembly loading
            // in the new domain behave as they do for the program.
            AppDomain domain = AppDomain.CreateDomain("program", null, new AppDomainSetup
            {
                ApplicationBase = Application.StartupPath,
                ConfigurationFile = Path.Combine(Application.StartupPath, "YoutubeGrabber.exe.config")
            });
            // Because the class derives from MarshalByRefObject, this returns a proxy, and every
            // later call on it runs inside the new domain.
            return (ProgramDomain)domain.CreateInstanceAndUnwrap(typeof(ProgramDomain).Assembly.FullName, typeof(ProgramDomain).FullName);
        }

        public bool AreThereNewUpdates()
        {
            return new UpdatesManager().AreThereNewUpdates();
        }

        /// <summary>
        /// Starts the program, waits past its update check, then uses each way to run the
        /// updater: the Start page's link, the tray icon's left click, the balloon and the menu.
        /// Gives the link's text, whether a balloon showed on the window's thread, then the messages.
        /// </summary>
        public string[] CheckThenRunUpdater()
        {
            List<string> seen = new List<string>();
            using (Ui ui = new Ui())
            {
                // A Windows Forms timer ticks only on a thread pumping messages, so it starts
                // firing once the program's message loop runs on this thread inside
                // ExecuteAssembly.
                Timer watch = new Timer { Interval = 100 };
                watch.Tick += delegate
                {
                    FormsContainer form = FormsContainer.Instance;
                    // The timer polls every 100 ms until the main form is shown.
                    if (form == null || !form.Visible)
                    {
                        return;
                    }
                    // Stopped first, so the long wait below cannot let further ticks re-enter this
                    // handler.
                    watch.Stop();
                    ui.Wait(11000);
                    seen.Add(Ui.Find<LinkLabel>(form, "linkLabelUpdates").Text);
                    // Stored as "True" or "False": whether an open balloon form was created on
                    // this thread.
                    seen.Add(Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name.Contains("Balloon") && !f.InvokeRequired).ToString());
                    // The four calls each try the updater once, so the tests expect four script
                    // runs, or four error messages when no updater is set.
                    Ui.Click(Ui.Find<LinkLabel>(form, "linkLabelUpdates"));
                    Ui.Invoke(form, "NotifyIconClickHandler", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Ui.Invoke(form, "UpdatesBalloonClickHandler", null, EventArgs.Empty);
                    Ui.Invoke(form, "MenuItemUpdatesClickHandler", null, EventArgs.Empty);
                    // Closing the main form ends the program's message loop, letting
                    // ExecuteAssembly below return.
                    form.Close();
                };
                watch.Start();
                // This blocks, running the program's entry point on this thread until it exits.
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(Application.StartupPath, "YoutubeGrabber.exe"), new string[0]);
                // The link text and balloon flag always come first, followed by whatever messages
                // Ui recorded.
                return seen.Concat(ui.Messages).ToArray();
            }
        }
    }

    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// Static and shared by every test, while xUnit builds a new instance per test, so the
        /// constructor and Dispose run around each one.
        /// </summary>
        private static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Auto Updater");
        private readonly string updater = Ui.NewFolder();

        public UpdateTests()
        {
            Directory.CreateDirectory(Folder);
            // The script is copied, then marked executable with chmod, because it is launched
            // directly.
            File.Copy(Path.Combine(Application.StartupPath, "..", "stubs", "updater.sh"), Path.Combine(updater, "updater.sh"));
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(updater, "updater.sh") + "\"").WaitForExit();
        }

        private static void Offer(string project, string version)
        {
            File.WriteAllText(Path.Combine(Folder, "UpdatesReadyToInstall.xml"),
                "<Updates><UpdateData ProjectName=\"" + project + "\" CurrentVersion=\"" + version + "\" /></Updates>");
        }

        private void PointAtUpdater()
        {
            // The trailing slash is included, followed by the executable name updater.sh.
            File.WriteAllText(Path.Combine(Folder, "UpdaterSettings.xml"),
                "<Settings><InstalledApplication ProjectName=\"Auto Updater\" InstallationPath=\"" + updater + "/\" ExecutableName=\"updater.sh\" /></Settings>");
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void HigherVersionShowsUpdatesAndEachWayRunsTheUpdater()
        {
            // The project name comes from the test's own config and must match the one the program
            // checks.
            Offer(System.Configuration.ConfigurationManager.AppSettings["updateProjectName"], "99.0.0.0");
            PointAtUpdater();

            string[] seen = ProgramDomain.Create().CheckThenRunUpdater();

            Assert.Equal(new[] { "Updates available", "True" }, seen);
            // Up to 5 seconds are allowed, because the runs can finish after the program has
            // returned. Four lines mean one per way of launching.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(Path.Combine(updater, "updater-runs.txt")) && File.ReadAllLines(Path.Combine(updater, "updater-runs.txt")).Length == 4, 5000));
        }

        [Fact]
        public void SameVersionChangesNothingAndAMissingUpdaterIsReported()
        {
            Offer(System.Configuration.ConfigurationManager.AppSettings["updateProjectName"], "1.0.0.0");

            string[] seen = ProgramDomain.Create().CheckThenRunUpdater();

            // No settings file is written here, so each of the four launches reports the error
            // instead.
            Assert.Equal(new[] { "Check for updates", "False" }.Concat(Enumerable.Repeat("Unable to launch Updater. Try re-installing the program.", 4)), seen);
        }

        [Theory]
        [InlineData("YouTube AllaVik Lite", "0.9")]
        [InlineData("Another program", "99.0")]
        [InlineData(null, null)]
        public void LowerVersionOtherProjectOrNoFileIsNoUpdate(string project, string version)
        {
            if (project != null)
            {
                Offer(project, version);
            }
            Assert.False(ProgramDomain.Create().AreThereNewUpdates());
        }
    }
}
