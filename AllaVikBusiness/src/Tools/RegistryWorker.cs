/*
 * Writes and removes per-user registry keys. One key, named by the appName setting, records the
 * folder the program runs from. Two toolbar button entries sit under the browser's extensions key,
 * each under its own GUID. Both buttons run this executable; the ringtone button adds the
 * "ringtoneOnly" argument. The Is… methods only check whether a key exists, not what values it
 * holds.
 */
using System.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AllaVik.Business.Tools
{
    /// <summary>
    /// The program's keys in the current user's registry: its installation path and its two
    /// Internet Explorer toolbar buttons.
    /// </summary>
    public static class RegistryWorker
    {
        private const string ExtensionsKey = @"Software\Microsoft\Internet Explorer\Extensions\";
        private const string ButtonGuid = "{5B1F6C2E-8D4A-4E4B-9C51-3A7E0D2F6A10}";
        private const string RingButtonGuid = "{5B1F6C2E-8D4A-4E4B-9C51-3A7E0D2F6A11}";
        // Internet Explorer runs the program named by Exec for buttons of this class.
        private const string ExecButtonClsid = "{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}";

        /// <summary>
        /// Rebuilt on each use, so the key follows the current appName setting.
        /// </summary>
        private static string InstallationPathKey
        {
            get { return @"Software\AllaVik\" + ConfigurationManager.AppSettings["appName"]; }
        }

        public static void CreateInstallationPathKey()
        {
            // CreateSubKey opens the key if it already exists, so repeated calls just overwrite
            // InstallationPath.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(InstallationPathKey))
            {
                key.SetValue("InstallationPath", Application.StartupPath);
            }
        }

        public static void RemoveInstallationPathKey()
        {
            // With false, a missing key raises no exception, so removal can be repeated.
            Registry.CurrentUser.DeleteSubKeyTree(InstallationPathKey, false);
        }

        public static bool IsButtonAlreadyInstalled()
        {
            return IsKey(ExtensionsKey + ButtonGuid);
        }

        public static bool IsRingButtonAlreadyInstalled()
        {
            return IsKey(ExtensionsKey + RingButtonGuid);
        }

        public static void InstallIEButton()
        {
            InstallButton(ButtonGuid, "Grab video", Application.ExecutablePath);
        }

        public static void InstallIEringButton()
        {
            InstallButton(RingButtonGuid, "Make ringtone", Application.ExecutablePath + " ringtoneOnly");
        }

        /// <summary>
        /// Removes both toolbar buttons.
        /// </summary>
        public static void CleanRegistry()
        {
            // As in RemoveInstallationPathKey, each tree is deleted only if present.
            Registry.CurrentUser.DeleteSubKeyTree(ExtensionsKey + ButtonGuid, false);
            Registry.CurrentUser.DeleteSubKeyTree(ExtensionsKey + RingButtonGuid, false);
        }

        private static bool IsKey(string name)
        {
            // OpenSubKey returns null for a missing key. A key that is found is disposed right
            // away.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(name))
            {
                return key != null;
            }
        }

        /// <summary>
        /// Every value is written as a string. Icon and HotIcon both name the executable's first
        /// icon resource (",0").
        /// </summary>
        private static void InstallButton(string guid, string text, string exec)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExtensionsKey + guid))
            {
                key.SetValue("CLSID", ExecButtonClsid);
                key.SetValue("Default Visible", "Yes");
                key.SetValue("ButtonText", text);
                key.SetValue("MenuText", text);
                key.SetValue("Exec", exec);
                key.SetValue("Icon", Application.ExecutablePath + ",0");
                key.SetValue("HotIcon", Application.ExecutablePath + ",0");
            }
        }
    }
}
