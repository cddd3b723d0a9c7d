#pragma warning disable 1591

namespace YoutubeGrabber
{
    partial class CommonForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "CommonForm";
            this.ResumeLayout(false);
        }
    }
}

#pragma warning restore 1591
