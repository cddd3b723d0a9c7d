using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AllaVik.Business.Tools
{
    /// <summary>
    /// Registers the program's Firefox extension where Firefox looks for a user's extensions: a
    /// value named for the extension's id that holds the extension's folder beside the exe.
    /// </summary>
    public static class FirefoxManager
    {
        private const string ExtensionsKey = @"Software\Mozilla\Firefox\Extensions";
        private const string ExtensionId = "grabber@AllaVik.example";

        public static bool IsExtensionInstalled()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ExtensionsKey))
            {
                return key != null && key.GetValue(ExtensionId) != null;
            }
        }

        public static void InstallButton()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ExtensionsKey))
            {
                key.SetValue(ExtensionId, Path.Combine(Application.StartupPath, ExtensionId));
            }
        }

        public static void UninstallButton()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ExtensionsKey, true))
            {
                if (key != null)
                {
                    key.DeleteValue(ExtensionId, false);
                }
            }
        }
    }
}
