using System;
using System.IO;
using System.Windows.Forms;

namespace AllaVik.Shared.Utilities
{
    /// <summary>
    /// Paths of the program's own files: its local data folder and its application folder.
    /// </summary>
    public static class FileManager
    {
        private const string LocalDataFolderName = "AllaVik";

        /// <summary>
        /// A file in the program's folder under the user's local application data; the folder is
        /// created when missing.
        /// </summary>
        public static string GetFileInLocalDataFolder(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LocalDataFolderName);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return Path.Combine(folder, fileName);
        }

        public static string GetFileInAppDirectory(string fileName)
        {
            return Path.Combine(Application.StartupPath, fileName);
        }

        /// <summary>
        /// The folder part of a path, split at its last slash or backslash.
        /// </summary>
        public static string GetFileFolder(string filePath)
        {
            int index = filePath.LastIndexOfAny(new char[] { '\\', '/' });
            return index < 0 ? "" : filePath.Substring(0, index);
        }

        public static string GetFileNameWithoutFolderNorExtension(string filePath)
        {
            string name = filePath.Substring(filePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            int dot = name.LastIndexOf('.');
            return dot < 0 ? name : name.Substring(0, dot);
        }

        /// <summary>
        /// Replaces every character that file names may not hold with an underscore.
        /// </summary>
        public static string MakeFileNameSafe(string fileName)
        {
            foreach (char c in "\\/:*?\"<>|")
            {
                fileName = fileName.Replace(c, '_');
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(c, '_');
            }
            return fileName.Trim();
        }
    }
}
