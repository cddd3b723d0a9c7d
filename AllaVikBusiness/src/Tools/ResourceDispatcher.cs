using System.Globalization;
using System.IO;
using System.Resources;

namespace AllaVik.Business.Tools
{
    /// <summary>
    /// The program's UI strings, read from the .resources file that ResourceFile names, or from
    /// the file beside it named for Culture (UI.de.resources beside UI.resources) when there is one.
    /// </summary>
    public class ResourceDispatcher
    {
        private static readonly ResourceDispatcher current = new ResourceDispatcher();

        public static ResourceDispatcher Current
        {
            get { return current; }
        }

        public string ResourceFile { get; set; }

        public CultureInfo Culture { get; set; }

        public string GetResourceValue(string key)
        {
            string value = null;
            for (CultureInfo culture = Culture; value == null && culture != null && culture.Name != ""; culture = culture.Parent)
            {
                string cultureFile = ResourceFile.Substring(0, ResourceFile.LastIndexOf('.')) + "." + culture.Name + ".resources";
                if (File.Exists(cultureFile))
                {
                    value = ReadValue(cultureFile, key);
                }
            }
            return value ?? ReadValue(ResourceFile, key);
        }

        private static string ReadValue(string file, string key)
        {
            using (ResourceSet set = new ResourceSet(file))
            {
                return set.GetString(key);
            }
        }
    }
}
