/*
 * A single shared finder that always sends site cookies and returns the movie address made
 * absolute against the page address. Find keeps the address the page reading chose. FindHQ instead
 * takes the link whose name holds the largest number.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AllaVik.Shared.Data;
using MovieFinder.Tools;

namespace MovieFinder.External
{
    /// <summary>
    /// A second lookup of the movie that gives its address in absolute form.
    /// </summary>
    public class WebFinder : Finder
    {
        private static readonly WebFinder current = new WebFinder();

        public static WebFinder Current
        {
            get { return current; }
        }

        public Movie Find(string url)
        {
            return Find(url, false);
        }

        /// <summary>
        /// The link whose quality names the largest number, such as "720p" before "360p".
        /// </summary>
        public Movie FindHQ(string url)
        {
            return Find(url, true);
        }

        private Movie Find(string url, bool bestQuality)
        {
            SiteSolution solution = FindSolution(url);
            List<ExtendedFinder.Resolution> links = new List<ExtendedFinder.Resolution>();
            Movie movie = ReadMovie(PageLoader.GetPage(url, solution, true), solution, links);

            if (bestQuality)
            {
                // Starts from the first link, and only a strictly larger number replaces it, so
                // ties keep the earlier link. For "360p" and "720p", 720 beats 360.
                ExtendedFinder.Resolution best = links[0];
                foreach (ExtendedFinder.Resolution link in links)
                {
                    if (QualityNumber(link.Name) > QualityNumber(best.Name))
                    {
                        best = link;
                    }
                }
                movie.MovieUrl = best.Url;
            }

            movie.MovieUrl = new Uri(new Uri(url), movie.MovieUrl).AbsoluteUri;
            return movie;
        }

        private static int QualityNumber(string name)
        {
            Match number = Regex.Match(name, @"\d+");
            // Only the first run of digits counts, so "1080p 60fps" gives 1080. A name without
            // digits ranks 0.
            return number.Success ? int.Parse(number.Value) : 0;
        }
    }
}
