/*
 * A 50 ms timer scans the open forms and gives each visible, unanswered dialog to Handle first. It
 * then answers message boxes with Answer and logs their text in Messages. The openers record every
 * FormsContainer they create, so Dispose can close the current one and dispose each one's update
 * timer. Pump is the only wait loop: it runs DoEvents until a condition holds or time runs out, so
 * timers and dialogs act while a test waits. Parallel runs are disabled because tests share
 * FormsContainer.Instance, the settings file and the program folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AllaVik.Business.Tools;
using AllaVik.Shared.Utilities;
using Xunit;
using YoutubeGrabber;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives the program's windows on the test's thread: starts them as Program does, pumps
    /// their messages, clicks their controls, and answers the dialogs they open.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        /// <summary>
        /// Text of each answered message box, in the order they came.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Result given to every message box that Handle leaves alone.
        /// </summary>
        public DialogResult Answer = DialogResult.OK;
        /// <summary>Sees every other dialog first; true when it dealt with it.</summary>
        public Func<Form, bool> Handle;
        /// <summary>
        /// A Forms timer ticks on this thread only while messages are pumped: in Pump, in Wait, or
        /// in the modal loop of a dialog.
        /// </summary>
        private readonly Timer timer = new Timer();
        private readonly List<FormsContainer> windows = new List<FormsContainer>();

        public Ui()
        {
            // Loads the program's resource file and resets both cultures, so each test starts in
            // the default language.
            ResourceDispatcher.Current.ResourceFile = Application.StartupPath + "\\UI.resources";
            ResourceDispatcher.Current.Culture = null;
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
            timer.Interval = 50;
            timer.Tick += delegate { AnswerDialogs(); };
            timer.Start();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string SettingsFile
        {
            get { return FileManager.GetFileInLocalDataFolder(System.Configuration.ConfigurationManager.AppSettings["appTypeCode"] + "FlvConverterDefaultSettings.xml"); }
        }

        /// <summary>
        /// Runs Program.Main with these arguments; inspect runs once the first page shows, and
        /// the window is closed after it.
        /// </summary>
        public void RunMain(string[] args, Action<FormsContainer> inspect)
        {
            // Cleared so the watcher waits for the window this run creates, not one left over from
            // before.
            FormsContainer.Instance = null;
            bool done = false;
            Timer watch = new Timer();
            watch.Interval = 100;
            // Main blocks in its message loop, so the checks run from this timer inside that loop.
            // They wait until the window is visible and shows a page, and done keeps them to a
            // single run.
            watch.Tick += delegate
            {
                FormsContainer form = FormsContainer.Instance;
                if (done || form == null || !form.Visible || Page(form) == null)
                {
                    return;
                }
                done = true;
                watch.Stop();
                windows.Add(form);
                // Closing the window ends Main's loop even when inspect fails.
                try { inspect(form); }
                finally { form.Close(); }
            };
            watch.Start();
            RunProgram(args);
            watch.Stop();
            // Fails when Main returned without a window ever showing a page.
            Assert.True(done, "no window opened");
        }

        public static void RunProgram(params string[] args)
        {
            // Main is not public, so it is found by name through reflection.
            typeof(FormsContainer).Assembly.GetType("YoutubeGrabber.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
        }

        /// <summary>
        /// The window as Program.StartForm makes it.
        /// </summary>
        public FormsContainer Open(string url, FormsContainer.StartType type)
        {
            // Stored in Instance, as the program stores its window, so code that reads Instance
            // sees this one.
            FormsContainer.Instance = new FormsContainer(url, type);
            windows.Add(FormsContainer.Instance);
            FormsContainer.Instance.Show();
            // Fails if no page shows within Pump's default 20 seconds.
            Assert.True(Pump(() => Page(FormsContainer.Instance) != null));
            return FormsContainer.Instance;
        }

        /// <summary>
        /// The page that shows.
        /// </summary>
        public static UserControl Page(Form form)
        {
            // Null while no page is visible yet.
            return form.Controls.OfType<UserControl>().FirstOrDefault(c => c.Visible);
        }

        public bool Pump(Func<bool> until, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // The condition is checked before each pump, so one already true returns at once.
            // Otherwise messages are pumped about every 10 ms until the deadline.
            while (!until())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        public void Wait(int milliseconds)
        {
            // The condition is never true, so this pumps for the whole time.
            Pump(() => false, milliseconds);
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all nested controls. Single fails the test on a missing or repeated name.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control control)
        {
            LinkLabel link = control as LinkLabel;
            if (link != null)
            {
                // Links raise their event through OnLinkClicked with their first link, not through
                // OnClick.
                Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
            }
            else
            {
                Invoke(control, "OnClick", EventArgs.Empty);
            }
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            // Checking each type with DeclaredOnly finds the method on whichever class declares
            // it, private ones on base classes included. The most derived declaration is used.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        private void AnswerDialogs()
        {
            // Copied first because answering a dialog can close it while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Skips the program's windows, hidden forms and dialogs that already have a
                // result, so each dialog is answered once.
                if (form is FormsContainer || !form.Visible || form.DialogResult != DialogResult.None)
                {
                    continue;
                }
                if (Handle != null && Handle(form))
                {
                    continue;
                }
                // A form with a msgbox_text field is treated as a message box. Other forms that
                // Handle does not claim stay open.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(form));
                    form.DialogResult = Answer;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            // Closes the current window and pumps once, so its closing work runs before the next
            // test.
            if (FormsContainer.Instance != null && !FormsContainer.Instance.IsDisposed)
            {
                FormsContainer.Instance.Close();
                Application.DoEvents();
            }
            // A closed window's update check, due ten seconds after it opened, goes with it.
            foreach (FormsContainer window in windows)
            {
                IDisposable check = (IDisposable)typeof(FormsContainer).GetField("updatesTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                if (check != null)
                {
                    check.Dispose();
                }
            }
            // Mono paints links with fonts it leaves to the finalizer, and libgdiplus can free a
            // font wrongly while another thread draws text: the closed windows' fonts go now,
            // while nothing draws.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
