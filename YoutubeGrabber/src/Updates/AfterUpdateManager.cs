using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AllaVik.Shared.Utilities;

namespace YoutubeGrabber.Updates
{
    /// <summary>
    /// Singleton: the private constructor means Current is the only instance.
    /// </summary>
    public class AfterUpdateManager
    {
        private static AfterUpdateManager current = new AfterUpdateManager();

        private AfterUpdateManager() { }

        public static AfterUpdateManager Current
        {
            get { return current; }
        }

        /// <summary>
        /// Perform routines after an update;
        /// </summary>
        public void PerformRoutines()
        {
            MoveFiles();
        }

        #region File Moving/Transferring Routine

        private void MoveFiles()
        {
            List<string[]> ls = GetFilesArray();
            string appPath = Application.StartupPath;
            for (int i = 0; i < ls.Count; i++)
            {
                // Entries are appended to StartupPath as they are, so each path in the list should
                // begin with a backslash, e.g. "\a.dll" becomes "C:\App\a.dll".
                string pathOfFileToMove = appPath + ls[i][0];
                string pathOfDestinationFile = appPath + ls[i][1];
                // Entries whose source is already gone are skipped silently, so running this twice
                // is harmless.
                if (File.Exists(pathOfFileToMove))
                {
                    string folder = FileManager.GetFileFolder(pathOfDestinationFile);
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }

                    // A copy followed by a delete is used, not File.Move, so an existing
                    // destination is overwritten; a failed copy throws out of the whole loop.
                    File.Copy(pathOfFileToMove, pathOfDestinationFile, true);
                    try
                    {
                        // If the source is locked it stays in place, and the destination already
                        // holds the new copy.
                        File.Delete(pathOfFileToMove);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Returns a list of arrays. each array contains two values. the first value is the path of the file to be
        /// moved and the second is the destination path of that file
        /// </summary>
        /// <returns></returns>
        private List<string[]> GetFilesArray() {

            List<string[]> lst = new List<string[]>();
            string filePath = Application.StartupPath + "\\MovingFiles.txt";
            if (!File.Exists(filePath))
            {
                return lst;
            }

            StreamReader sr = new StreamReader(filePath);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                // A line without ';', such as a blank one, names no move and is skipped.
                string[] paths = line.Split(';');
                if (paths.Length > 1)
                {
                    lst.Add(paths);
                }
            }
            sr.Close();

            try
            {
                // The list is deleted once it has been read, so the moves are attempted only once
                // even if some of them fail.
                File.Delete(filePath);
            }

            catch { }

            return lst;
        }
        #endregion
    }
}
