/*
 * Downloads a page as text decoded with UTF-8, optionally carrying the site solution's cookies as
 * name=value pairs.
 */
using System.Net;
using AllaVik.Shared.Data;

namespace MovieFinder.Tools
{
    public static class PageLoader
    {
        /// <summary>
        /// The page's text, sent with the solution's cookies when asked to.
        /// </summary>
        public static string GetPage(string url, SiteSolution solution, bool useSiteCookies)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = System.Text.Encoding.UTF8;
                // Cookies are sent only when asked for and when the solution has a cookie list.
                // The solution itself must not be null here.
                if (useSiteCookies && solution.SiteCookies != null)
                {
                    foreach (Cookie cookie in solution.SiteCookies)
                    {
                        // Each cookie is sent by name and value only; domain, path and expiry are
                        // left out.
                        client.Headers.Add(HttpRequestHeader.Cookie, cookie.Name + "=" + cookie.Value);
                    }
                }
                return client.DownloadString(url);
            }
        }
    }
}
