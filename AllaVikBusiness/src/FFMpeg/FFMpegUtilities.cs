/*
 * Pulls times out of single lines of ffmpeg's standard error. The input duration comes from a line
 * starting with "  Duration: ", and the current position comes from "time=" on a progress line
 * starting with "frame=" or "size=". Each public method returns seconds, or 0 when the line
 * doesn't match or its text doesn't parse.
 */
using System;
using System.Globalization;

namespace AllaVik.Business.FFMpeg
{
    public class FFMpegUtilities
    {
        public static double GetInputMovieDuration(string outputLine)
        {
            var duration = new TimeSpan();
            // For example, "00:01:30.50" parses to 90.5 seconds; an empty string fails and gives
            // 0.
            if (TimeSpan.TryParse(GetInputMovieDurationTimeString(outputLine), out duration))
            {
                return duration.TotalSeconds;
            }

            return 0;
        }

        /// <summary>
        /// Returns the text after the prefix up to the first comma, e.g. "  Duration: 00:01:30.50,
        /// start: 0" gives "00:01:30.50"; any other line gives an empty string.
        /// </summary>
        private static string GetInputMovieDurationTimeString(string outputLine)
        {
            string time = "";
            string durationSection = "  Duration: ";
            if (outputLine.StartsWith(durationSection))
            {
                outputLine = outputLine.Replace(durationSection, "");
                foreach (char letter in outputLine.ToCharArray())
                {
                    if (letter == ',')
                    {
                        break;
                    }
                    else
                    {
                        time += letter.ToString();
                    }
                }
            }
            return time;
        }

        /// <summary>
        /// Reads the time= value as plain seconds, e.g. "time=12.34" gives 12.34. The en-US culture
        /// with AllowDecimalPoint makes the dot the separator on any system culture; a hh:mm:ss
        /// value fails here and yields 0.
        /// </summary>
        public static double GetConversionProgressMovieDuration(string outputLine)
        {
            double duration = 0;
            if (double.TryParse(GetConversionProgressMovieDurationString(outputLine),
                                NumberStyles.AllowDecimalPoint,
                                new CultureInfo("en-US"),
                                out duration))
            {
                return duration;
            }
            return 0;
        }

        /// <summary>
        /// Reads the same value as a hh:mm:ss time span instead, e.g. "time=00:00:12.34" gives
        /// 12.34.
        /// </summary>
        public static double GetConversion11ProgressMovieDuration(string outputLine)
        {
            var duration = new TimeSpan();
            if (TimeSpan.TryParse(GetConversionProgressMovieDurationString(outputLine), out duration))
            {
                return duration.TotalSeconds;
            }

            return 0;
        }

        private static string GetConversionProgressMovieDurationString(string outputLine)
        {
            string time = "";
            if (outputLine.StartsWith("frame=") || outputLine.StartsWith("size="))
            {
                // Matching lines are expected to contain "time="; if it is absent, IndexOf returns
                // -1 and Substring throws.
                string stringOut = outputLine.Substring(outputLine.IndexOf("time="));
                stringOut = stringOut.Replace("time=", "");

                // Collects characters up to the first space, which ends the value in a progress
                // line.
                foreach (char letter in stringOut.ToCharArray())
                {
                    if (letter == ' ')
                    {
                        break;
                    }
                    else
                    {
                        time += letter.ToString();
                    }
                }
            }
            return time;
        }
    }
}
