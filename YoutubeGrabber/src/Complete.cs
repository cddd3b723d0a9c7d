/*
 * Final page shown after a download, holding the saved file's path. It lets the user open the
 * file, send a mail, tell a friend, start a new download, or load the file into the ringtone
 * maker. Opening first asks the shell to open the file and falls back to Windows Media Player
 * under Program Files. Failures are reported through ErrorManager instead of being thrown.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Configuration;
using System.Windows.Forms;
using ErrorHandler;
using AllaVik.Business.Taf;
using RingtoneMaker;

namespace YoutubeGrabber
{
    public partial class Complete : CommonForm
    {
        private string outputFile;
        private string linkToMovie;

        public Complete(string outputFile, string linkToMovie)
        {
            this.outputFile = outputFile;
            this.linkToMovie = linkToMovie;
            // The fields are set before InitializeComponent, so they are ready when the Load
            // handler runs Decorate.
            InitializeComponent();
        }

        private void Complete_Load(object sender, EventArgs e)
        {
            Decorate(this);
        }

        private void startNewPicture_Click(object sender, EventArgs e)
        {
            FormsContainer.Instance.Pop("start");
        }
           
        private bool OpenMovieWithWM()
        {
            // Returns false when the player is not at this fixed path, so the caller can report
            // that the file could not be opened.
            string wmpLocation = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Windows Media Player\\wmplayer.exe";
            if (!File.Exists(wmpLocation))
            {
                return false;
            }

            Process process = new Process();
            process.StartInfo.FileName = wmpLocation;
            // The path is quoted so that spaces in it stay a single argument.
            process.StartInfo.Arguments = "\"" + outputFile + "\"";
            process.Start();
            process.Dispose();

            return true;
        }

        private void EmailVideoClickHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenMailClient(GetMailingString());
        }

        private void OpenMailClient(string mailingString)
        {
            Process mailProc = new Process();
            // Shell execution lets the mailto: string open in the default mail client.
            mailProc.StartInfo.FileName = mailingString;
            mailProc.StartInfo.UseShellExecute = true;
            mailProc.StartInfo.RedirectStandardOutput = false;
            mailProc.Start();
            mailProc.Dispose();
        }

        private string GetMailingString()
        {
            System.Text.StringBuilder tafBody = new System.Text.StringBuilder();

            // The result starts with "mailto:?subject=" and has no recipient. A missing appName
            // setting is null, which concatenates as empty text.
            tafBody.Append("mailto:");
            tafBody.Append("?subject=Get your FREE copy of "
               + ConfigurationManager.AppSettings["appName"] + " today at ");
            tafBody.Append("&body=" +
                "Install AllaVik and " +
                "http://www.AllaVik.example");

            return tafBody.ToString();
            
        }

        private void TellAFriendHandler(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new TafManager().OpenTafLink();
        }

        private void openLink_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                
                if (File.Exists(outputFile))
                {
                    try
                    {
                        // This relies on the shell opening the file with its associated program.
                        // If starting fails, the catch tries Windows Media Player.
                        Process proc = new Process();
                        proc.StartInfo.FileName = outputFile;
                        proc.Start();
                        proc.Dispose();
                    }
                    catch
                    {
                        if (!OpenMovieWithWM())
                        {
                            ErrorManager.Current.HandleError("Can't open video with WMP", "Can't open video", false);
                        }
                    }

                }
                else
                {

                    ErrorManager.Current.HandleError("NA", "Video file doesn't exist", false);

                }

            }
            catch (Exception ex)
            {
                // Reports any other exception with its message and stack trace.
                ErrorManager.Current.HandleError(ex.StackTrace, ex.Message, false);
            }
        }

        private void MakeRingtoneClickHandler(object sender, EventArgs e)
        {
            RingtoneMakerControl rtc = new RingtoneMakerControl(30);
            // The control is added to the container before the file check, so it is registered
            // even when the file is missing.
            FormsContainer.Instance.Add("ringtone", rtc);

            if (File.Exists(outputFile))
            {
                try
                {
                    // Setting the source file can throw, and the error is reported rather than
                    // rethrown.
                    rtc.SourceFileName = outputFile;
                }
                catch
                {
                    ErrorManager.Current.HandleError("Can't open video with RM", "Can't open video with RM", false);
                }
            }
            else
            {
                ErrorManager.Current.HandleError("NA", "Video file doesn't exist to import in ringtone maker.", false);
            }
        }
    }
}
