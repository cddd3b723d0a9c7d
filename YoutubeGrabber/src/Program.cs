/*
 * Starts the application and acts on the first command-line argument: "install", "uninstall" and
 * "update" do registry, browser-button or marker-file work and exit without opening a window,
 * while any other launch opens the main FormsContainer. A marker file, UpdatePerformed.txt in the
 * local data folder, links these paths: "update" deletes it, and the next ordinary launch finds it
 * missing, recreates it and runs the after-update routines once. Exceptions on the UI thread go to
 * ErrorManager, which can end the message loop through ExitHandler.
 */
using System;
using System.Windows.Forms;
using AllaVik.Business.Tools;
using System.IO;
using YoutubeGrabber.Updates;
using System.Threading;
using AllaVik.Shared.Utilities;
using ErrorHandler;

namespace YoutubeGrabber
{
    static class Program
    {
        /// <summary>
        /// Launch modes chosen by GetStartUpType. Install, Uninstall and DownloadUpdates end in
        /// Main, and the others are mapped to a FormsContainer start type in StartForm.
        /// </summary>
        public enum StartUpTypes
        {
            Install,
            Uninstall,
            DownloadUpdates,
            Normal,
            Ringtone,
            RingtoneOnly
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] argv)
        {
			// The resource file is set before anything else so that later UI code can read
			// localized strings from it.
			ResourceDispatcher.Current.ResourceFile = Application.StartupPath + "\\UI.resources";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Sends unhandled exceptions from the UI thread to ThreadExceptionHandler instead of
            // the default exception dialog.
            Application.ThreadException += new ThreadExceptionEventHandler(ThreadExceptionHandler);
            // [STAThread] already makes it so; Mono refuses to set it again on a running thread.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            Thread.CurrentThread.ApartmentState = ApartmentState.STA;

            // With no arguments, url stays empty, and StartForm then replaces it with the active
            // Internet Explorer URL.
            string url = "";
            StartUpTypes suType = StartUpTypes.Normal;

            if (argv.Length > 0)
            {
                suType = GetStartUpType(argv);
                // The first argument doubles as the page URL in ordinary launches, for example a
                // browser button starting the program with the page address.
                url = argv[0];

                // Each of these three modes returns before StartForm, so no window is shown and
                // the marker-file check never runs.
                switch(suType)
                {
                    case StartUpTypes.Install:
                        InstallButtons();
                        return;
                    case StartUpTypes.Uninstall:
                        RegistryWorker.RemoveInstallationPathKey();
                        RegistryWorker.CleanRegistry();
                        FirefoxManager.UninstallButton();
                        return;
                    case StartUpTypes.DownloadUpdates:
                        // Deleting the marker makes the next ordinary launch count as the first
                        // start after an update (see IsStartAfterUpdate).
                        DeleteFile(FileManager.GetFileInLocalDataFolder("UpdatePerformed.txt"));                        
                        return;
                    default:
                        break;
                }
            }            
             StartForm(url, suType);
        }

        //Handles UI thread exceptions
        public static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            // ExitHandler is subscribed once however many errors come. Exceptions other than
            // NonCriticalException are passed as critical.
            ErrorManager.Current.ExitApplicationHandler -= new EventHandler(ExitHandler);
            ErrorManager.Current.ExitApplicationHandler += new EventHandler(ExitHandler);
            ErrorManager.Current.HandleError(
                e.Exception.StackTrace, e.Exception.Message, !(e.Exception is NonCriticalException));
        }

        /// <summary>
        /// Handles thread exception for ErrorManager
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ExitHandler(object sender, EventArgs e)
        {
            // Ends the message loop that Application.Run started in StartForm and closes that
            // thread's windows, so Main returns.
            Application.ExitThread();
        }

        private static StartUpTypes GetStartUpType(string[] args)
        {
            if (args.Length > 0)
            {
                switch (args[0])
                {
                    case "install":
                        return StartUpTypes.Install;
                    case "uninstall":
                        return StartUpTypes.Uninstall;
                    case "update":
                        return StartUpTypes.DownloadUpdates;
                    case "ringtoneOnly":
                        return StartUpTypes.RingtoneOnly;
                }
            }

            // "-ringtone" counts only as the second argument and only when the first argument is
            // not one of the keywords.
            if (args.Length > 1)
            {
                if (args[1] == "-ringtone")
                {
                    return StartUpTypes.Ringtone;
                }
            }

            return StartUpTypes.Normal;
        }

        private static void StartForm(string ffUrl, StartUpTypes currentStartUpType)
        {
            string url;

            // The order matters here: IsStartAfterUpdate writes the marker as a side effect, so
            // after-update work runs once per deletion of the marker.
            if (IsStartAfterUpdate())
            {
                StartAfterUpdate();

                // When a new setup is reported, the method returns without showing a window, and
                // Main then ends.
                if (new TransitionUpdateManager().IsThereANewSetup())
                {
                    return;
                }
            }

            url = ffUrl;
            // "link" is treated like an empty argument, and both fall back to the URL open in
            // Internet Explorer.
            if (url == "" || url == "link")
            {
                url = IEutilities.GetActiveIEUrl();
            }

            FormsContainer.StartType type;
            // Ringtone and RingtoneOnly get their matching start types, and every other mode opens
            // the form as Normal.
            if (currentStartUpType == StartUpTypes.Ringtone)
            {
                type = FormsContainer.StartType.Ringtone;
            }
            else if (currentStartUpType == StartUpTypes.RingtoneOnly)
            {
                type = FormsContainer.StartType.RingtoneOnly;
            }
            else
            {
                type = FormsContainer.StartType.Normal;
            }
            
            // Stored in the static Instance so that other forms can reach the container, for
            // example Start subscribes to its UpdatesFound event.
            FormsContainer.Instance = new FormsContainer(url, type);
            Application.Run(FormsContainer.Instance);
        }

        /// <summary>
        /// A missing marker file means an update (or a first run) has just happened. The file is
        /// created with today's date, so the method returns true only once until the marker is
        /// deleted again.
        /// </summary>
        private static bool IsStartAfterUpdate()
        {
            string fName = FileManager.GetFileInLocalDataFolder("UpdatePerformed.txt");

            if (!File.Exists(fName))
            {
                StreamWriter sw = new StreamWriter(fName);
                sw.WriteLine(DateTime.Now.ToLongDateString());
                sw.Close();

                return true;
            }

            return false;
        }

        private static void StartAfterUpdate()
        {
            try
            {
                // A failure in the after-update routines is reported as non-critical, so button
                // installation and the version page still go ahead.
                AfterUpdateManager.Current.PerformRoutines();
            }
            catch (Exception e)
            {
                ErrorManager.Current.HandleError(e.StackTrace, e.Message, false);
            }

            InstallButtons();

            // VersionInfo.txt is optional, and the page opens only when the file exists in the
            // application directory.
            string filePath = FileManager.GetFileInAppDirectory("VersionInfo.txt");
            if (File.Exists(filePath))
            {
                OpenVersionInfoPage(filePath);
            }
        }

        /// <summary>
        /// Only the first line is read. It is handed to Process.Start, which opens it with the
        /// shell's default handler, such as a browser for a URL.
        /// </summary>
        private static void OpenVersionInfoPage(string filePath)
        {
            StreamReader sr = new StreamReader(filePath);
            string savedUrl = sr.ReadLine();
            sr.Close();

            System.Diagnostics.Process.Start(savedUrl);
        }

        private static void InstallButtons()
        {
            RegistryWorker.CreateInstallationPathKey();

            // An existing Firefox extension is removed first so that InstallButton always writes a
            // fresh copy.
            if (FirefoxManager.IsExtensionInstalled())
        	{
                FirefoxManager.UninstallButton();
        	}

            FirefoxManager.InstallButton();
            // The Internet Explorer buttons are added only when absent, so running install
            // repeatedly does not register them twice.
            if (!RegistryWorker.IsButtonAlreadyInstalled())
                RegistryWorker.InstallIEButton();
            if (!RegistryWorker.IsRingButtonAlreadyInstalled())
                RegistryWorker.InstallIEringButton();            
        }

        /// <summary>
        /// Does nothing for a missing file and swallows any error from deleting, so the "update"
        /// launch never fails here.
        /// </summary>
        private static void DeleteFile(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            catch (Exception)
            {
            }
        }
    }
}
