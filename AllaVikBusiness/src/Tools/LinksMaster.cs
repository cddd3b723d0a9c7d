using System.Configuration;
using System.Diagnostics;

namespace AllaVik.Business.Tools
{
    /// <summary>
    /// Opens the maker's pages; App.config holds each address under the link type's name.
    /// </summary>
    public static class LinksMaster
    {
        public enum LinkTypes
        {
            EnableAdditionalFormats,
            SupportedSites,
            Premium,
            FeatureRequest
        }

        public static void OpenLink(LinkTypes linkType)
        {
            Process.Start(ConfigurationManager.AppSettings[linkType.ToString()]);
        }
    }
}
