using System;
using AllaVik.Shared.Utilities;
using System.Diagnostics;
using System.IO;

namespace YoutubeGrabber.Updates
{
    public class TransitionUpdateManager
    {
        const string CONTAINER_FILE_NAME = @"NewSetupPath.txt";
        private string ContainerPath
        {
            get { return FileManager.GetFileInLocalDataFolder(CONTAINER_FILE_NAME); }
        }


        public bool IsThereANewSetup()
        {
            //First of all if there is a setup path file in the application directory, then copy it to the appdata folder. path must be in the first line
            if (File.Exists(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME)))
            {
                // The copy replaces one left by a failed launch, and the original goes, so the
                // setup is not started again at later checks.
                File.Copy(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME), ContainerPath, true);
                File.Delete(FileManager.GetFileInAppDirectory(CONTAINER_FILE_NAME));
            }

            if (File.Exists(ContainerPath))
            {
                StreamReader sr = new StreamReader(ContainerPath);
                // The first line is taken relative to the application directory; an empty file
                // gives a null line.
                String strPath = FileManager.GetFileInAppDirectory(sr.ReadLine());
                sr.Close();

                try
                {
                    // The container file is removed only after a successful start, so a failed
                    // launch is retried at the next check.
                    Process.Start(strPath);
                    DeleteSetupPathContainerFile();
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Create a path container file to store a path to a setup file
        /// </summary>
        /// <param name="setupPath"></param>
        public void CreateSetupPathContainerFile(string setupPath)
        {
            // Any path not ending in ".exe" is ignored without notice and no container file is
            // written.
            if (setupPath.EndsWith(".exe"))
            {
                StreamWriter sw = new StreamWriter(ContainerPath);
                sw.WriteLine(setupPath);
                sw.Close();
            }
        }

        /// <summary>
        /// Delete the path container file
        /// </summary>
        private void DeleteSetupPathContainerFile()
        {
            if (File.Exists(ContainerPath))
            {
                File.Delete(ContainerPath);
            }
        }
    }
}
