using System.Globalization;
using System.Text.RegularExpressions;

namespace AllaVik.Business.Multimedia
{
    /// <summary>
    /// Reads what ffmpeg's "-i" description tells of a movie, and builds the size and bitrate
    /// options of a conversion.
    /// </summary>
    public static class MovieUtilities
    {
        /// <summary>
        /// The first stream line that describes video, or null.
        /// </summary>
        public static string GetVideoString(string ffmpegOutput)
        {
            return GetLine(ffmpegOutput, " Video: ");
        }

        /// <summary>
        /// The first stream line that describes audio, or null.
        /// </summary>
        public static string GetAudioString(string ffmpegOutput)
        {
            return GetLine(ffmpegOutput, " Audio: ");
        }

        /// <summary>
        /// The picture size as "WxH", such as "320x180".
        /// </summary>
        public static string GetMovieSizeFromFFmpegOutput(string videoString)
        {
            return Regex.Match(videoString, @"\b(\d{2,5}x\d{2,5})\b").Groups[1].Value;
        }

        public static float GetFps(string ffmpegOutput)
        {
            Match fps = Regex.Match(GetVideoString(ffmpegOutput) ?? "", @"([\d.]+) fps");
            return fps.Success ? float.Parse(fps.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// "-b Nk" with the video stream's bitrate, else the whole file's; "" when ffmpeg tells
        /// neither.
        /// </summary>
        public static string GetBitrateCommand(string ffmpegOutput)
        {
            Match bitrate = Regex.Match(GetVideoString(ffmpegOutput) ?? "", @"(\d+) kb/s");
            if (!bitrate.Success)
            {
                bitrate = Regex.Match(ffmpegOutput, @"Duration: .*bitrate: (\d+) kb/s");
            }
            return bitrate.Success ? "-b " + bitrate.Groups[1].Value + "k" : "";
        }

        /// <summary>
        /// Keeps the requested width of "-s WxH" and gives it the height that the source's
        /// proportions ask for, rounded down to an even number: "-s 640x480" for a 320x180 source
        /// gives "-s 640x360".
        /// </summary>
        public static string GetNormalizedResolution(string commandText, string size)
        {
            Match requested = Regex.Match(commandText, @"-s (\d+)x(\d+)");
            Match source = Regex.Match(size ?? "", @"^(\d+)x(\d+)$");
            if (!requested.Success || !source.Success)
            {
                return commandText;
            }
            int width = int.Parse(requested.Groups[1].Value);
            int height = width * int.Parse(source.Groups[2].Value) / int.Parse(source.Groups[1].Value) / 2 * 2;
            return commandText.Replace(requested.Value, "-s " + width + "x" + height);
        }

        /// <summary>
        /// The N of "-b Nk", or 0.
        /// </summary>
        public static int GetBitrateFromCommand(string command)
        {
            Match bitrate = Regex.Match(command ?? "", @"-b (\d+)k");
            return bitrate.Success ? int.Parse(bitrate.Groups[1].Value) : 0;
        }

        public static string ReplaceBitrateInCommandString(string command, int bitrate)
        {
            return Regex.Replace(command, @"-b \d+k", "-b " + bitrate + "k");
        }

        /// <summary>
        /// The bitrate goes with the video encoder; with no video encoder chosen there is none.
        /// </summary>
        public static string InsertBitrate(string codec, string bitrateCommand)
        {
            return codec == "" ? "" : codec + bitrateCommand + " ";
        }

        private static string GetLine(string text, string part)
        {
            foreach (string line in text.Split('\n'))
            {
                if (line.Contains(part))
                {
                    return line.Trim();
                }
            }
            return null;
        }
    }
}
