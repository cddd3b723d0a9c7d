/*
 * Describes how one site is handled. It holds regular-expression patterns as strings, regex
 * options for the movie-name pattern, cookies, named dynamic variables, redirect URLs and names of
 * required parameters. Every member is a plain property with no logic. The patterns are stored but
 * never compiled or checked, so an invalid pattern only shows up where a caller builds a Regex
 * from it.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace AllaVik.Shared.Data
{
    public class SiteSolution
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string solutionName;

        public string SolutionName
        {
            get { return solutionName; }
            set { solutionName = value; }
        }

        private string siteUrlRegEx;

        public string SiteUrlRegEx
        {
            get { return siteUrlRegEx; }
            set { siteUrlRegEx = value; }
        }

        private string movieUrlRegEx;

        public string MovieUrlRegEx
        {
            get { return movieUrlRegEx; }
            set { movieUrlRegEx = value; }
        }

        private bool movieUrlExtCustomization;

        public bool MovieUrlExtCustomization
        {
            get { return movieUrlExtCustomization; }
            set { movieUrlExtCustomization = value; }
        }


        private string movieNameRegEx;

        public string MovieNameRegEx
        {
            get { return movieNameRegEx; }
            set { movieNameRegEx = value; }
        }

        /// <summary>
        /// Only the movie-name pattern has its own RegexOptions, which default to
        /// RegexOptions.None; the other pattern strings carry no options in this class.
        /// </summary>
        private RegexOptions movieNameRegExOptions;

        public RegexOptions MovieNameRegExOptions
        {
            get { return movieNameRegExOptions; }
            set { movieNameRegExOptions = value; }
        }

        private string movieDescriptionRegEx;

        public string MovieDescriptionRegEx
        {
            get { return movieDescriptionRegEx; }
            set { movieDescriptionRegEx = value; }
        }

        /// <summary>
        /// With no constructor declared, this list and the three below start as null, so callers
        /// must assign a list before adding items or iterating.
        /// </summary>
        private List<Cookie> siteCookies;

        public List<Cookie> SiteCookies
        {
            get { return siteCookies; }
            set { siteCookies = value; }
        }

        /// <summary>
        /// Each SolutionDynamicVar entry pairs a name with its own pattern.
        /// </summary>
        private List<SolutionDynamicVar> dynamicVarsList;

        public List<SolutionDynamicVar> DynamicVarsList
        {
            get { return dynamicVarsList; }
            set { dynamicVarsList = value; }
        }

        /// <summary>
        /// Each RedirectUrl carries its own customization flag, separate from
        /// MovieUrlExtCustomization above.
        /// </summary>
        private List<RedirectUrl> redirectUrls;

        public List<RedirectUrl> RedirectUrls
        {
            get { return redirectUrls; }
            set { redirectUrls = value; }
        }

        private List<string> requiredHtmlParameters;

        public List<string> RequiredHtmlParameters
        {
            get { return requiredHtmlParameters; }
            set { requiredHtmlParameters = value; }
        }

        private bool extendedSolutionRequired;

        public bool ExtendedSolutionRequired
        {
            get { return extendedSolutionRequired; }
            set { extendedSolutionRequired = value; }
        }

    }
}
