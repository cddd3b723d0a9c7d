/*
 * Checks the program's install, uninstall and update command-line modes by what they leave behind.
 * Each test runs Program.Main through Ui.RunProgram. It then compares what Installed reads back,
 * which is the per-user registry values those modes write, skipping keys that are absent and
 * values that are null. The update test first writes a marker, a move list and a setup script
 * under the program folder. Its finally block deletes them again, because later tests share that
 * folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AllaVik.Shared.Utilities;
using Microsoft.Win32;
using Xunit;
using YoutubeGrabber;

namespace Tests
{
    public class InstallTests
    {
        /// <summary>
        /// This key is under the current user. Installed treats each subkey here as one browser
        /// button and reads its Exec value.
        /// </summary>
        private const string Extensions = @"Software\Microsoft\Internet Explorer\Extensions";

        /// <summary>
        /// The installation path, the IE buttons' Exec values and the Firefox extension's folder.
        /// </summary>
        private static string[] Installed()
        {
            // OpenSubKey gives null for a key that does not exist. Each part below then adds
            // nothing, so a product or program that was never registered adds no entry.
            using (RegistryKey path = Registry.CurrentUser.OpenSubKey(@"Software\AllaVik\" + System.Configuration.ConfigurationManager.AppSettings["appName"]))
            using (RegistryKey buttons = Registry.CurrentUser.OpenSubKey(Extensions))
            using (RegistryKey firefox = Registry.CurrentUser.OpenSubKey(@"Software\Mozilla\Firefox\Extensions"))
            {
                // The installation path is null when its key exists without the value. The final
                // Where drops every null, so an empty array means nothing of the program is
                // registered.
                return new[] { path == null ? null : (string)path.GetValue("InstallationPath") }
                    .Concat(buttons == null ? new string[0] : buttons.GetSubKeyNames().Select(name => (string)buttons.OpenSubKey(name).GetValue("Exec")))
                    .Concat(firefox == null ? new string[0] : firefox.GetValueNames().Select(name => (string)firefox.GetValue(name)))
                    .Where(value => value != null).ToArray();
            }
        }

        [Fact]
        public void InstallRegistersOnceAndUninstallRemovesAll()
        {
            // Installing twice must still give exactly the four expected entries. The sorted lists
            // are compared whole, so a duplicated Exec or extension value would make them differ.
            Ui.RunProgram("install");
            Ui.RunProgram("install");
            Assert.Equal(new[]
            {
                Application.StartupPath, Application.ExecutablePath, Application.ExecutablePath + " ringtoneOnly",
                Path.Combine(Application.StartupPath, "grabber@AllaVik.example")
            }.OrderBy(value => value), Installed().OrderBy(value => value));

            Ui.RunProgram("uninstall");
            // Uninstall must remove the installation path, both button keys and the extension
            // value.
            Assert.Empty(Installed());
        }

        [Fact]
        public void FirstStartAfterUpdateRunsTheRoutinesOnce()
        {
            // A start runs the after-update routines only when this marker is absent. The update
            // run deletes it, and the first start afterwards writes it back, so later starts skip
            // the routines.
            string marker = FileManager.GetFileInLocalDataFolder("UpdatePerformed.txt");
            string moved = Path.Combine(Application.StartupPath, "sub", "moved.txt");
            string setupRan = Path.Combine(Ui.NewFolder(), "setup-ran");
            File.WriteAllText(marker, "");
            File.WriteAllText(Path.Combine(Application.StartupPath, "to-move.txt"), "moved");
            // Each line names a path under the program's folder and where it goes; a blank line names no move.
            File.WriteAllText(Path.Combine(Application.StartupPath, "MovingFiles.txt"), "\\to-move.txt;\\sub\\moved.txt\n\n");
            // NewSetupPath.txt names the script that the first start after an update launches. The
            // script only touches setupRan, so the test can see that it ran.
            File.WriteAllText(Path.Combine(Application.StartupPath, "NewSetupPath.txt"), "new-setup.sh\n");
            File.WriteAllText(Path.Combine(Application.StartupPath, "new-setup.sh"), "#!/bin/sh\ntouch '" + setupRan + "'\n");
            // The shell can run the script only if it is executable. WaitForExit makes sure the
            // mode is set before the update runs.
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(Application.StartupPath, "new-setup.sh") + "\"").WaitForExit();
            // Cleared so the Null checks below show that the update run and the first start opened
            // no window of their own.
            FormsContainer.Instance = null;
            try
            {
                Ui.RunProgram("update");
                Assert.False(File.Exists(marker));
                Assert.Null(FormsContainer.Instance);
                Ui.RunProgram("uninstall");

                // A new setup starts, so the window does not show.
                using (Ui ui = new Ui())
                {
                    Ui.RunProgram();
                    Assert.Empty(ui.Messages);
                }
                Assert.True(File.Exists(marker));
                Assert.Equal("moved", File.ReadAllText(moved));
                // Four entries means the first start reinstalled, even though the uninstall above
                // removed everything.
                Assert.Equal(4, Installed().Length);
                Assert.Null(FormsContainer.Instance);
                // The setup is a separate process, so its file can appear after Main has returned.
                // SpinWait gives it up to five seconds.
                Assert.True(SpinWait(() => File.Exists(setupRan)));

                Ui.RunProgram("uninstall");
                using (Ui ui = new Ui())
                {
                    // The marker is back, so this ordinary start runs no routine and must leave
                    // the registry empty.
                    ui.RunMain(new string[0], form => Assert.Empty(Installed()));
                    // The next update's first start does not start the same setup again.
                    File.Delete(setupRan);
                    Ui.RunProgram("update");
                    ui.RunMain(new string[0], form => Assert.False(File.Exists(setupRan)));
                }
                Ui.RunProgram("uninstall");
            }
            finally
            {
                // These files are removed whatever the outcome, so a failed run leaves no pending
                // move list or setup for later tests.
                foreach (string file in new[] { "MovingFiles.txt", "NewSetupPath.txt", "new-setup.sh", "to-move.txt" })
                {
                    File.Delete(Path.Combine(Application.StartupPath, file));
                }
                if (Directory.Exists(Path.GetDirectoryName(moved))) Directory.Delete(Path.GetDirectoryName(moved), true);
            }
        }

        private static bool SpinWait(System.Func<bool> condition)
        {
            // Returns false if the condition still fails after 5000 ms.
            return System.Threading.SpinWait.SpinUntil(condition, 5000);
        }
    }
}
