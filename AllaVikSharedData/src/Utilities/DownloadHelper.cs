using System;
using System.IO;
using System.Net;
using System.Threading;

namespace AllaVik.Shared.Utilities.DownloadObjects
{
    public class DownloadInfo
    {
        /// <summary>
        /// The extension with its dot, such as ".flv"; empty when it can't be told.
        /// </summary>
        public string FileExtension { get; set; }
    }

    public delegate void DownloadHelperHandler(DownloadInfo downloadInfo);

    /// <summary>
    /// Finds out what file stands behind a download address, off the caller's thread.
    /// </summary>
    public class DownloadHelper
    {
        public void GetDownloadInfo(DownloadHelperHandler handler, string url)
        {
            new Thread(delegate() { handler(GetDownloadInfo(url)); }).Start();
        }

        private static DownloadInfo GetDownloadInfo(string url)
        {
            DownloadInfo info = new DownloadInfo();
            info.FileExtension = "";
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "HEAD";
                using (WebResponse response = request.GetResponse())
                {
                    info.FileExtension = GetExtension(response.Headers["Content-Disposition"], response.ContentType, response.ResponseUri.AbsolutePath);
                }
            }
            catch (WebException)
            {
                info.FileExtension = Path.GetExtension(new Uri(url).AbsolutePath);
            }
            return info;
        }

        /// <summary>
        /// The file name the server gives comes first, then the content type, then the address.
        /// </summary>
        private static string GetExtension(string disposition, string contentType, string path)
        {
            if (!string.IsNullOrEmpty(disposition) && disposition.Contains("filename="))
            {
                string name = disposition.Substring(disposition.IndexOf("filename=") + 9).Trim('"', ' ', ';');
                if (Path.HasExtension(name))
                {
                    return Path.GetExtension(name);
                }
            }
            switch ((contentType ?? "").Split(';')[0].Trim().ToLowerInvariant())
            {
                case "video/x-flv": return ".flv";
                case "video/mp4": return ".mp4";
                case "video/3gpp": return ".3gp";
                case "video/webm": return ".webm";
                case "video/x-msvideo": return ".avi";
                case "audio/mpeg": return ".mp3";
            }
            return Path.GetExtension(path);
        }
    }
}
