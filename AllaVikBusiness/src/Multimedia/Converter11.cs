using System.IO;
using System.Text.RegularExpressions;
using AllaVik.Business.FFMpeg;

namespace AllaVik.Business.Multimedia
{
    public delegate void Conversion11ProgressDelegate(int progress, string fileName, Converter11 converter);

    /// <summary>
    /// Converter for the ffmpeg that ships now: encoder options follow the input, the video-only
    /// ones for video streams alone, and progress is read as hh:mm:ss.
    /// </summary>
    public class Converter11 : Converter
    {
        private Conversion11ProgressDelegate progressHandler;

        public new Conversion11ProgressDelegate ProgressHandler
        {
            get { return progressHandler; }
            set
            {
                progressHandler = value;
                base.ProgressHandler = value == null ? null
                    : new ConversionProgressDelegate(delegate(int progress, string fileName, Converter converter) { value(progress, fileName, this); });
            }
        }

        protected override string ArrangeArguments(string arguments)
        {
            Match parts = Regex.Match(arguments, "^(?<before>.*?)(?<input>-i \"[^\"]*\")(?<after>.*)$");
            // ffmpeg has no libfaad decoder now, and calls the 4mv flag mv4.
            string before = parts.Groups["before"].Value.Replace(" -acodec libfaad", "").Replace("+4mv", "+mv4");
            before = Regex.Replace(before, @"-(mbd|flags|trellis|cmp|subcmp|g) ", "-$1:v ");
            arguments = parts.Groups["input"].Value + " " + before + Regex.Replace(parts.Groups["after"].Value, @" -b (\d+k)", " -b:v $1");
            // Paths are written with backslashes; elsewhere ffmpeg needs the system's separator.
            return arguments.Replace('\\', Path.DirectorySeparatorChar);
        }

        protected override double GetProgressSeconds(string outputLine)
        {
            return FFMpegUtilities.GetConversion11ProgressMovieDuration(outputLine);
        }
    }
}
