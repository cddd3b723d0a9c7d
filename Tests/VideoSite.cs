/*
 * Starts a local Python HTTP server on a free port, serving a fresh folder, and makes it the
 * default proxy for every WebRequest. Add fills the folder with an ffmpeg clip and a text file of
 * title and description, then returns the watch URL for the id. Dispose kills the server and
 * clears the proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// The stand-in video site (stubs/video_site.py) serving a folder of clips that ffmpeg makes,
    /// reached as the program's proxy.
    /// </summary>
    public sealed class VideoSite : IDisposable
    {
        public readonly string Folder = Ui.NewFolder();
        private readonly Process server;

        public VideoSite(int bytesPerSecond = 0, bool relativeLinks = false)
        {
            // Binding port 0 lets the OS choose a free port, which is then released for the script
            // to use.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("python3",
                string.Format("\"{0}\" \"{1}\" {2} {3} {4}", Path.Combine(Application.StartupPath, "..", "stubs", "video_site.py"), Folder, port, bytesPerSecond, relativeLinks ? "relative" : ""))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the script writes its first line, so the constructor returns only after
            // that.
            server.StandardOutput.ReadLine();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        /// <summary>
        /// Makes the clip id.ext (seconds long) with the title and description of its page.
        /// </summary>
        public string Add(string file, string title, int seconds = 3)
        {
            MakeClip(Path.Combine(Folder, file), seconds);
            // The id is the part before the first dot: "abc.mp4" gives "abc.txt" and the id "abc".
            File.WriteAllText(Path.Combine(Folder, file.Split('.')[0] + ".txt"), title + "\nA clip made for the test.\n");
            return "http://www.youtube.com/watch?v=" + file.Split('.')[0];
        }

        public static void MakeClip(string path, int seconds)
        {
            // A 160x120 test pattern at 10 fps with a 440 Hz tone, cut to the given seconds; -y
            // overwrites an existing file.
            Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg",
                "-y -v error -f lavfi -i testsrc=size=160x120:rate=10 -f lavfi -i sine=frequency=440 -t " + seconds + " \"" + path + "\"")
            { UseShellExecute = false });
            ffmpeg.WaitForExit();
        }

        public void Dispose()
        {
            server.Kill();
            // Cleared so later code goes direct, not to the killed server.
            WebRequest.DefaultWebProxy = null;
        }
    }
}
