/*
 * Checks whether a newer build of this application is waiting to be installed, and starts the
 * separate updater program. Both tasks read XML files under the common application data folder
 * through LoadXml, which returns null when a file is absent, and callers treat that as nothing to
 * do. AreThereNewUpdates compares the running product version with the CurrentVersion of each
 * UpdateData entry whose ProjectName matches the updateProjectName app setting. RunUpdater takes
 * the updater's executable path from the "Auto Updater" entry in the settings file.
 */
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;

namespace YoutubeGrabber.Updates
{
    public class UpdatesManager
    {
        public bool AreThereNewUpdates()
        {
            try
            {
                XmlDocument doc = GetUpdatesDocument();
                if (doc == null)
                    return false;

                string projectName = ConfigurationManager.AppSettings["updateProjectName"];

                foreach (XmlNode node in doc.GetElementsByTagName("UpdateData"))
                {
                    if (node.Attributes["ProjectName"].Value == projectName)
                    {
                        string appVersion = Application.ProductVersion;
                        Version appVer = new Version(appVersion);
                        Version newAppVer = new Version(node.Attributes["CurrentVersion"].Value);
                        if (appVer.CompareTo(newAppVer) == -1)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing attribute, a malformed version string or an XML parse error lands
                // here; it is reported, and the method then reports no updates.
                ErrorHandler.ErrorManager.Current.HandleError(ex.StackTrace, "Updates checking error. Details: " + ex.Message , false);
            }
            
            return false;
        }

        private XmlDocument GetUpdatesDocument()
        {
            return LoadXml(ActualUpdatesFilePath);
        }

        private string ActualUpdatesFilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Auto Updater\UpdatesReadyToInstall.xml"; }
        }

        private XmlDocument LoadXml(String file)
        {
            if (!File.Exists(file))
                return null;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(file);
            return doc;
        }

        private XmlDocument GetUpdatesSettingsDocument()
        {
            return LoadXml(ActualUpdatesSettingsFilePath);
        }

        private string ActualUpdatesSettingsFilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Auto Updater\UpdaterSettings.xml"; }
        }

        public bool RunUpdater()
        {
            string exePath = UpdaterFolderPath;
            // Empty means the settings file is missing or has no "Auto Updater" entry.
            if (string.IsNullOrEmpty(exePath))
            {
                return false;
            }

            // A failed start is turned into false so callers only need the return value.
            try 
            {
                Process.Start(exePath);
            }
            catch
            {
                return false;
            }
            return true;
        }

        private string UpdaterFolderPath
        {
            get
            {
                XmlDocument doc = GetUpdatesSettingsDocument();
                if (doc == null)
                {
                    return "";
                }

                foreach (XmlNode node in doc.GetElementsByTagName("InstalledApplication"))
                {
                    if (node.Attributes["ProjectName"].Value == "Auto Updater")
                    {
                        // The two attributes are joined with no separator added, so
                        // InstallationPath must already end with a backslash.
                        return node.Attributes["InstallationPath"].Value + node.Attributes["ExecutableName"].Value;
                    }
                }
                return "";
            }
        }
    }
}
