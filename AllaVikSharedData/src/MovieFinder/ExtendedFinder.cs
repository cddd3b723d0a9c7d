/*
 * Resolves a page address to a Movie. It picks the site solution for the address, downloads the
 * page (with site cookies when the constructor asks) and lets the base class read the movie and
 * collect the quality links it finds. The handler's choice replaces the movie's address only when
 * resolutions are offered, more than one link was found and a handler is set. A null choice keeps
 * the default. The result is stored in Result before MovieFound fires.
 */
using System;
using System.Collections.Generic;
using AllaVik.Shared.Data;
using MovieFinder.Tools;

namespace MovieFinder
{
    /// <summary>
    /// Finds the movie behind a page address; where the page offers several qualities, the
    /// SelectResolution handler picks one.
    /// </summary>
    public class ExtendedFinder : Finder
    {
        /// <summary>
        /// One quality on offer: its display name and the address of that stream.
        /// </summary>
        public class Resolution
        {
            public Resolution(string name, string url)
            {
                Name = name;
                Url = url;
            }

            public string Name { get; private set; }
            public string Url { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Return null to keep the address ReadMovie chose.
        /// </summary>
        public delegate Resolution ResolutionSelectionHandler(Resolution[] resolutions);

        private readonly bool offerResolutions;
        private readonly bool useSiteCookies;

        public ExtendedFinder(bool offerResolutions, bool useSiteCookies)
        {
            this.offerResolutions = offerResolutions;
            this.useSiteCookies = useSiteCookies;
        }

        public event FinderEventHandler MovieFound;

        public ResolutionSelectionHandler SelectResolution { get; set; }

        public void FindByUrl(string url)
        {
            SiteSolution solution = FindSolution(url);
            List<Resolution> links = new List<Resolution>();
            Movie movie = ReadMovie(PageLoader.GetPage(url, solution, useSiteCookies), solution, links);

            if (offerResolutions && links.Count > 1 && SelectResolution != null)
            {
                Resolution selection = SelectResolution(links.ToArray());
                if (selection != null)
                {
                    movie.MovieUrl = selection.Url;
                }
            }

            // Set before the event, so handlers can read it.
            Result = movie;
            if (MovieFound != null)
            {
                MovieFound(this, EventArgs.Empty);
            }
        }
    }
}
