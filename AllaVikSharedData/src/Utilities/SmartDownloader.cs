/*
 * Wraps a single WebClient and re-raises its progress and completion events with this object as
 * the sender. Progress is recomputed from the byte counts. When the server sent a length, the
 * percentage is received×100/total; otherwise it stays 0 and the total is -1. Completion passes
 * the framework's event arguments through unchanged, so cancellation and errors are read from
 * them.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace AllaVik.Shared.Utilities
{
    /// <summary>
    /// Progress of a download; TotalBytesToReceive is -1 when the server sends no length.
    /// </summary>
    public class SmartDownloadProgressChangedEventArgs : EventArgs
    {
        public SmartDownloadProgressChangedEventArgs(int progressPercentage, long bytesReceived, long totalBytesToReceive)
        {
            ProgressPercentage = progressPercentage;
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public int ProgressPercentage { get; private set; }
        public long BytesReceived { get; private set; }
        public long TotalBytesToReceive { get; private set; }
    }

    /// <summary>
    /// Downloads a file with the framework's web client and reports progress and completion.
    /// </summary>
    public class SmartDownloader
    {
        public delegate void SmartDownloadProgressChangedEventHandler(object sender, SmartDownloadProgressChangedEventArgs e);

        public event SmartDownloadProgressChangedEventHandler DownloadProgressChanged;
        public event AsyncCompletedEventHandler DownloadFileCompleted;

        /// <summary>
        /// One client per downloader. WebClient throws when another download starts while one is
        /// still running.
        /// </summary>
        private readonly WebClient client = new WebClient();

        public SmartDownloader()
        {
            client.DownloadProgressChanged += ClientProgressChanged;
            client.DownloadFileCompleted += ClientFileCompleted;
        }

        public void DownloadFileAsync(string url, string fileName)
        {
            // The address must be absolute for new Uri to accept it. The call returns at once, and
            // the events arrive later.
            client.DownloadFileAsync(new Uri(url), fileName);
        }

        public void CancelAsync()
        {
            // A cancelled download still ends with DownloadFileCompleted, with Cancelled set.
            client.CancelAsync();
        }

        private void ClientProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // A length the server does not send is reported as -1.
            long total = e.TotalBytesToReceive > 0 ? e.TotalBytesToReceive : -1;
            // 2,500 of 10,000 bytes gives 25. Multiplying in long before dividing keeps large
            // files from overflowing.
            int percentage = total > 0 ? (int)(e.BytesReceived * 100 / total) : 0;
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(this, new SmartDownloadProgressChangedEventArgs(percentage, e.BytesReceived, total));
            }
        }

        private void ClientFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (DownloadFileCompleted != null)
            {
                DownloadFileCompleted(this, e);
            }
        }
    }
}
