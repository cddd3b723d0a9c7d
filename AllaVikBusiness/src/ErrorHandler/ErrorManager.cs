using System;
using System.IO;
using AllaVik.Business.Controls;
using AllaVik.Shared.Utilities;

namespace ErrorHandler
{
    /// <summary>
    /// An error the program can go on after.
    /// </summary>
    public class NonCriticalException : Exception
    {
        public NonCriticalException(string message) : base(message) { }
    }

    /// <summary>
    /// Tells the user of an error, logs it in the local data folder, and on a critical one raises
    /// ExitApplicationHandler.
    /// </summary>
    public class ErrorManager
    {
        private static readonly ErrorManager current = new ErrorManager();

        public static ErrorManager Current
        {
            get { return current; }
        }

        public event EventHandler ExitApplicationHandler;

        public void HandleError(string stackTrace, string message, bool critical)
        {
            File.AppendAllText(FileManager.GetFileInLocalDataFolder("ErrorLog.txt"),
                DateTime.Now + " " + message + Environment.NewLine + stackTrace + Environment.NewLine);
            GMessageBox.ShowExclamation(message);

            if (critical && ExitApplicationHandler != null)
            {
                ExitApplicationHandler(this, EventArgs.Empty);
            }
        }
    }
}
