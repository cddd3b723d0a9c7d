using System.Configuration;
using System.Diagnostics;

namespace AllaVik.Business.Taf
{
    /// <summary>
    /// Tell a friend: opens the maker's page for it, whose address App.config gives as tafLink.
    /// </summary>
    public class TafManager
    {
        public void OpenTafLink()
        {
            Process.Start(ConfigurationManager.AppSettings["tafLink"]);
        }
    }
}
