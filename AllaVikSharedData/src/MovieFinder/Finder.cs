using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using AllaVik.Shared.Data;
using AllaVik.Shared.Utilities;

namespace MovieFinder
{
    public delegate void FinderEventHandler(object sender, EventArgs e);

    public class Movie
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string MovieUrl { get; set; }
    }

    /// <summary>
    /// The address names a site that no site solution covers.
    /// </summary>
    public class SiteIsNotSupportedException : Exception
    {
        public SiteIsNotSupportedException(string url) : base("The site is not supported: " + url) { }
    }

    /// <summary>
    /// The site's solution needs the extended version; Data["solutionName"] names it.
    /// </summary>
    public class LimitException : Exception
    {
        public LimitException(string solutionName) : base(solutionName + " needs the extended version.")
        {
            Data["solutionName"] = solutionName;
        }
    }

    /// <summary>
    /// Reads a video page with the solution of its site.
    /// </summary>
    public class Finder
    {
        public const string SolutionsFileName = "SiteSolutions.xml";

        public Movie Result { get; protected set; }

        /// <summary>
        /// The solution whose SiteUrlRegEx matches the address; one that needs the extended
        /// version stops here.
        /// </summary>
        protected static SiteSolution FindSolution(string url)
        {
            // A cookie's CommentUri has no form that XmlSerializer can read.
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(Cookie), "CommentUri", new XmlAttributes { XmlIgnore = true });
            List<SiteSolution> solutions;
            using (StreamReader reader = new StreamReader(FileManager.GetFileInAppDirectory(SolutionsFileName)))
            {
                solutions = (List<SiteSolution>)new XmlSerializer(typeof(List<SiteSolution>), overrides).Deserialize(reader);
            }

            foreach (SiteSolution solution in solutions)
            {
                if (Regex.IsMatch(url, solution.SiteUrlRegEx, RegexOptions.IgnoreCase))
                {
                    if (solution.ExtendedSolutionRequired)
                    {
                        throw new LimitException(solution.SolutionName);
                    }
                    return solution;
                }
            }
            throw new SiteIsNotSupportedException(url);
        }

        /// <summary>
        /// The movie's name and description, and every link to it that the page offers: group
        /// "url" of each match (else group 1), with group "quality" as its name.
        /// </summary>
        protected static Movie ReadMovie(string page, SiteSolution solution, List<ExtendedFinder.Resolution> links)
        {
            foreach (Match match in Regex.Matches(page, solution.MovieUrlRegEx))
            {
                Group url = match.Groups["url"].Success ? match.Groups["url"] : match.Groups[1];
                links.Add(new ExtendedFinder.Resolution(WebUtility.HtmlDecode(match.Groups["quality"].Value), WebUtility.HtmlDecode(url.Value)));
            }
            if (links.Count == 0)
            {
                throw new Exception("The page does not hold the movie.");
            }

            Movie movie = new Movie();
            movie.Name = ReadValue(page, solution.MovieNameRegEx, solution.MovieNameRegExOptions);
            movie.Description = ReadValue(page, solution.MovieDescriptionRegEx, RegexOptions.None);
            movie.MovieUrl = links[0].Url;
            return movie;
        }

        private static string ReadValue(string page, string pattern, RegexOptions options)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return "";
            }
            return WebUtility.HtmlDecode(Regex.Match(page, pattern, options).Groups[1].Value).Trim();
        }
    }
}
