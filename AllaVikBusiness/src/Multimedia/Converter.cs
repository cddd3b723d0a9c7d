/*
 * Runs ffmpeg.exe from the app directory to convert InputFile into OutputFile using the chosen
 * Format and Resolution. Convert starts ConvertAsync on a new thread. That thread has ffmpeg
 * describe the input (GetFFmpegDescription, parsed by GetFlvMovieInfo), builds a command line from
 * that info and the settings, and then reads ffmpeg's standard error until it closes, reporting
 * percentages through ProgressHandler. ConvertationEnded is raised on that worker thread.
 * StopConversion kills the process from another thread and deletes the output. Subclasses can
 * reshape the arguments with ArrangeArguments and read progress differently with
 * GetProgressSeconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using AllaVik.Shared.Data;
using AllaVik.Shared.Utilities;
using AllaVik.Business.FFMpeg;
using AllaVik.Business.Tools;

namespace AllaVik.Business.Multimedia
{
    public class Converter
    {
        public delegate void ConverEventHandler(object sender, EventArgs e);
        public event ConverEventHandler ConvertationEnded;
        /// <summary>
        /// Set by StopConversion so that ConvertAsync skips the final wait and the
        /// ConvertationEnded event after a kill.
        /// </summary>
        private bool conversionStopped = false;
        private string inputFile;
        private string outputFile;
        private Format format;
        private Resolution resolution;
        private Process conversionProcess;
        /// <summary>
        /// When true, the input file is deleted after conversion; it is also one condition for
        /// skipping conversion entirely.
        /// </summary>
        private bool deleteFlv;
        private ConversionProgressDelegate progressHandler;
        public string InputFile
        {
            get { return inputFile; }
            set { inputFile = value; }
        }

        public string OutputFile
        {
            get { return outputFile; }
            // Normalized to backslashes, the same separator ConvertAsync uses when it builds the
            // "_result" path.
            set { outputFile = value.Replace(@"/", @"\"); }
        }

        public Format Format
        {
            get { return format; }
            set { format = value; }
        }

        public Resolution Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        /// <summary>
        /// Returns null if any parsing step throws.
        /// </summary>
        public FlvMovieInfo GetFlvMovieInfo(string filePath)
        {
            FlvMovieInfo info = new FlvMovieInfo();
            string fullOutput = GetFFmpegDescription(filePath);

            try
            {
                info.Size = MovieUtilities.GetMovieSizeFromFFmpegOutput(MovieUtilities.GetVideoString(fullOutput));
                info.Fps = MovieUtilities.GetFps(fullOutput);
                string audioString = MovieUtilities.GetAudioString(fullOutput);
                info.AudioStreamExists = !string.IsNullOrEmpty(audioString);
                // EnableAACFix is set only when an audio line was found; ConvertAsync then adds
                // "-acodec libfaad" ahead of the input.
                if (audioString != null) info.EnableAACFix = audioString.Contains("Audio: aac,");
                info.BitrateCommand = MovieUtilities.GetBitrateCommand(fullOutput);
            }
            catch (Exception)
            {
                return null;
            }

            return info;
        }

        /// <summary>
        /// With no output file given, ffmpeg only describes the input on standard error.
        /// </summary>
        public string GetFFmpegDescription(string filePath)
        {
            var process = new Process();
            process.StartInfo.FileName = FileManager.GetFileInAppDirectory("ffmpeg.exe");
            // ArrangeArguments is applied here as well, so a subclass's argument layout also
            // covers the describe call.
            process.StartInfo.Arguments = ArrangeArguments("-i \"" + filePath + "\"");
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            string fullOutput = process.StandardError.ReadToEnd();
            // ffmpeg may still be exiting once its output is closed; Kill on an exited process throws.
            if (!process.WaitForExit(5000))
            {
                process.Kill();
            }
            process.Dispose();

            return fullOutput;
        }

        public void Convert()
        {
            Convert(true);
        }

        public void Convert(bool deleteFlv)
        {
            this.deleteFlv = deleteFlv;
            var thread = new Thread(ConvertAsync);
            thread.Start();
        }

        public void ConvertAsync()
        {
            // Takes the last four characters as the extension, e.g. "clip.flv" gives ".flv"; this
            // assumes a four-character extension such as this one.
            string inputFormat = InputFile.Remove(0, InputFile.Length - 4);
            // Conversion is skipped when the extension matches, the source is to be deleted, and
            // there is no -r or -s option. The input file is kept then.
            if (format.Extension == inputFormat && deleteFlv && !Resolution.CommandText.ToLower().Contains("-r") && !Resolution.CommandText.ToLower().Contains("-s"))
            {
                if (ConvertationEnded != null) ConvertationEnded(this, EventArgs.Empty);
                return;
            }
            // Converting in place writes a "_result" file beside the input.
            if (inputFile == outputFile)
            {
                // The new name adds "_result" and reuses the input's extension, not the target
                // format's.
                this.outputFile = FileManager.GetFileFolder(outputFile) + @"\" +
                                      FileManager.GetFileNameWithoutFolderNorExtension(outputFile) + "_result" +
                                      inputFormat;
            }
            conversionProcess = new Process();
            conversionProcess.StartInfo.UseShellExecute = false;
            conversionProcess.StartInfo.RedirectStandardError = true;
            conversionProcess.StartInfo.FileName = FileManager.GetFileInAppDirectory("ffmpeg.exe");
            conversionProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            conversionProcess.StartInfo.CreateNoWindow = true;
            // This is null when parsing failed; the command then falls back to generic options
            // without bitrate or audio-stream handling.
            FlvMovieInfo movieInfo = GetFlvMovieInfo(inputFile);

            string codec = format.Codec == null || format.Codec == string.Empty
                               ? string.Empty
                               : " -vcodec " + format.Codec + " ";
            string audioCodec = format.AudioCodec == null || format.AudioCodec == string.Empty
                                    ? string.Empty
                                    : " -acodec " + format.AudioCodec + " ";

            // 3gp input gets its audio resampled to 22050 Hz.
            if (inputFormat == ".3gp")
            {
                audioCodec += " -ar 22050 ";
            }

            // The resolution text is rewritten from the input's size; this is skipped for 3gp
            // output and when no movie info exists.
            if (resolution.CommandText != "" && format.Extension != ".3gp" && movieInfo != null)
            {
                resolution.CommandText = MovieUtilities.GetNormalizedResolution(resolution.CommandText, movieInfo.Size);
            }
            string standardCommandString = "-y -mbd rd -flags +4mv+aic -trellis 2 -cmp 2 -subcmp 2 -g 300";
            string audioCommandEnd = " -ar 44100 -ab 128k -ac 2 ";
            // Format ids 7 and 10 get a command with audio settings only, at 192k, ignoring movie
            // info, video codec and resolution.
            if (format.Id == 7 || format.Id == 10)
            {
                conversionProcess.StartInfo.Arguments = "-i \"" + inputFile + "\" -y -ar 44100 -ab 192k -ac 2" + audioCodec + " \"" +outputFile + "\"";
            }
            else
            {
                if (movieInfo == null)
                {
                    conversionProcess.StartInfo.Arguments = standardCommandString + " -i \"" + inputFile + "\" " +
                                                            audioCommandEnd + codec + audioCodec + resolution.CommandText + " \"" + outputFile + "\"";
                }
                else
                {
                    string bitrateCommand = movieInfo.BitrateCommand;
                    bitrateCommand = ReduceBitrateForLowerQuality(bitrateCommand, resolution.CommandText);
                    // A frame rate of 15 also lowers the audio to 22050 Hz at 64k.
                    if (resolution.CommandText.Contains("-r 15"))
                    {
                        audioCommandEnd = " -ar 22050 -ab 64k -ac 2 ";
                    }

                    // 3gp output drops the bitrate option entirely.
                    if (format.Extension == ".3gp")
                    {
                        bitrateCommand = "";
                    }

                    // libfaad is appended to the options that precede -i.
                    if (movieInfo.EnableAACFix)
                    {
                        standardCommandString += " -acodec libfaad";
                    }

                    // Without an audio stream, -an turns audio off instead of naming an audio
                    // codec.
                    conversionProcess.StartInfo.Arguments = standardCommandString
                                                                + " -i \"" + inputFile + "\" " + audioCommandEnd
                                                                + MovieUtilities.InsertBitrate(codec, bitrateCommand)
                                                                + (movieInfo.AudioStreamExists ?  audioCodec : "-an ")
                                                                + resolution.CommandText + " \"" + outputFile + "\"";
                }
            }
            // Every conversion command passes through ArrangeArguments last, after all its pieces
            // are joined.
            conversionProcess.StartInfo.Arguments = ArrangeArguments(conversionProcess.StartInfo.Arguments);
            conversionProcess.Start();
            // Blocks this thread until ffmpeg closes standard error.
            SendBackConversionProgress();
            if (!conversionStopped)
            {
                // WaitForExit takes milliseconds, so this waits up to 100 hours before killing the
                // process.
                conversionProcess.WaitForExit(360000000);
                if (!conversionProcess.HasExited)
                {
                    conversionProcess.Kill();
                }
                if (ConvertationEnded != null) ConvertationEnded(this, EventArgs.Empty);
            }

            // The input is deleted even after a stop, and any failure to delete it is ignored.
            if (deleteFlv)
            {
                try
                {
                    File.Delete(inputFile);
                }
                catch { }
            }
        }

        /// <summary>
        /// The arguments as the ffmpeg in use takes them; this one takes them as they are built.
        /// </summary>
        protected virtual string ArrangeArguments(string arguments)
        {
            return arguments;
        }

        /// <summary>
        /// By default this reads time= as plain seconds; a subclass can return
        /// FFMpegUtilities.GetConversion11ProgressMovieDuration instead for hh:mm:ss output.
        /// </summary>
        protected virtual double GetProgressSeconds(string outputLine)
        {
            return FFMpegUtilities.GetConversionProgressMovieDuration(outputLine);
        }

        /// <summary>
        /// Acts only when the resolution command contains "-r 15": a bitrate found in the command
        /// is replaced with 64 via ReplaceBitrateInCommandString, and otherwise " -b 128k " is
        /// appended.
        /// </summary>
        private string ReduceBitrateForLowerQuality(string bitrateCommand, string resolutionCommand)
        {
            if (resolutionCommand.Contains("-r 15"))
            {
                int bitrate = MovieUtilities.GetBitrateFromCommand(bitrateCommand);
                if (bitrate > 0)
                {
                    bitrateCommand = MovieUtilities.ReplaceBitrateInCommandString(bitrateCommand, 64);
                }
                else
                {
                    bitrateCommand += " -b 128k ";
                }
            }
            return bitrateCommand;
        }

        /// <summary>
        /// Call this only after ConvertAsync has started the process; before then, HasExited cannot
        /// be read.
        /// </summary>
        public void StopConversion()
        {
            if (!conversionProcess.HasExited)
            {
                conversionStopped = true;
                conversionProcess.Kill();
            }

            try
            {
                // The partial output is deleted whether or not the process had already exited; any
                // error is ignored.
                File.Delete(outputFile);
            }
            catch
            {
            }
        }
        public ConversionProgressDelegate ProgressHandler
        {
            get { return progressHandler; }
            set { progressHandler = value; }
        }

        private void SendBackConversionProgress()
        {
            if (ProgressHandler != null)
            {
                double movieDurationInSeconds = 0;
                StreamReader sr = conversionProcess.StandardError;

                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // The duration comes from the first line that yields a nonzero value and is
                    // kept after that.
                    movieDurationInSeconds = movieDurationInSeconds == 0 ? FFMpegUtilities.GetInputMovieDuration(line) : movieDurationInSeconds;

                    var progress = GetProgressSeconds(line);
                    // Progress divided by one hundredth of the duration gives a percentage, e.g.
                    // 45 s of a 90 s movie gives 45 / 0.9 = 50; results of 0 or less are not
                    // reported.
                    int progressPercentage = (int)(progress / (movieDurationInSeconds / 100));
                    if (progressPercentage > 0)
                    {
                        // The handler is called on the conversion thread, not the thread that
                        // called Convert.
                        ProgressHandler(progressPercentage, InputFile, this);
                    }
                }
                sr.Close();
            }
            else
            {
                // Read all the same: unread, a full pipe would stop ffmpeg.
                conversionProcess.StandardError.ReadToEnd();
            }
        }
    }
}
