namespace YoutubeGrabber
{
    partial class Complete
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Complete));
            this.openLink = new System.Windows.Forms.LinkLabel();
            this.reasonsLink = new System.Windows.Forms.LinkLabel();
            this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
            this.linkLabelEmailVideo = new System.Windows.Forms.LinkLabel();
            this.makeRingtonePicture = new System.Windows.Forms.PictureBox();
            this.startNewPicture = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.openVideoPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.makeRingtonePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openVideoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // openLink
            // 
            this.openLink.AccessibleDescription = null;
            this.openLink.AccessibleName = null;
            resources.ApplyResources(this.openLink, "openLink");
            this.openLink.BackColor = System.Drawing.Color.Transparent;
            this.openLink.LinkColor = System.Drawing.Color.White;
            this.openLink.Name = "openLink";
            this.openLink.TabStop = true;
            this.openLink.VisitedLinkColor = System.Drawing.Color.White;
            // 
            // reasonsLink
            // 
            this.reasonsLink.AccessibleDescription = null;
            this.reasonsLink.AccessibleName = null;
            resources.ApplyResources(this.reasonsLink, "reasonsLink");
            this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
            this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.reasonsLink.LinkColor = System.Drawing.Color.White;
            this.reasonsLink.Name = "reasonsLink";
            this.reasonsLink.TabStop = true;
            // 
            // tellFriendsLink
            // 
            this.tellFriendsLink.AccessibleDescription = null;
            this.tellFriendsLink.AccessibleName = null;
            resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
            this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
            this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
            this.tellFriendsLink.Name = "tellFriendsLink";
            this.tellFriendsLink.TabStop = true;
            this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
            // 
            // linkLabelEmailVideo
            // 
            this.linkLabelEmailVideo.AccessibleDescription = null;
            this.linkLabelEmailVideo.AccessibleName = null;
            resources.ApplyResources(this.linkLabelEmailVideo, "linkLabelEmailVideo");
            this.linkLabelEmailVideo.LinkColor = System.Drawing.Color.White;
            this.linkLabelEmailVideo.Name = "linkLabelEmailVideo";
            this.linkLabelEmailVideo.TabStop = true;
            this.linkLabelEmailVideo.VisitedLinkColor = System.Drawing.Color.White;
            this.linkLabelEmailVideo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailVideoClickHandler);
            // 
            // makeRingtonePicture
            // 
            this.makeRingtonePicture.AccessibleDescription = null;
            this.makeRingtonePicture.AccessibleName = null;
            resources.ApplyResources(this.makeRingtonePicture, "makeRingtonePicture");
            this.makeRingtonePicture.BackColor = System.Drawing.Color.Transparent;
            this.makeRingtonePicture.BackgroundImage = null;
            this.makeRingtonePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.makeRingtonePicture.Font = null;
            this.makeRingtonePicture.Image = global::YoutubeGrabber.Properties.Resources.make_ringtone1;
            this.makeRingtonePicture.ImageLocation = null;
            this.makeRingtonePicture.Name = "makeRingtonePicture";
            this.makeRingtonePicture.TabStop = false;
            this.makeRingtonePicture.Click += new System.EventHandler(this.MakeRingtoneClickHandler);
            // 
            // startNewPicture
            // 
            this.startNewPicture.AccessibleDescription = null;
            this.startNewPicture.AccessibleName = null;
            resources.ApplyResources(this.startNewPicture, "startNewPicture");
            this.startNewPicture.BackColor = System.Drawing.Color.Transparent;
            this.startNewPicture.BackgroundImage = null;
            this.startNewPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startNewPicture.Font = null;
            this.startNewPicture.Image = global::YoutubeGrabber.Properties.Resources.start_new_download;
            this.startNewPicture.ImageLocation = null;
            this.startNewPicture.Name = "startNewPicture";
            this.startNewPicture.TabStop = false;
            this.startNewPicture.Click += new System.EventHandler(this.startNewPicture_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.AccessibleDescription = null;
            this.pictureBox2.AccessibleName = null;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.BackgroundImage = null;
            this.pictureBox2.Font = null;
            this.pictureBox2.Image = global::YoutubeGrabber.Properties.Resources.completed;
            this.pictureBox2.ImageLocation = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // openVideoPicture
            //
            this.openVideoPicture.AccessibleDescription = null;
            this.openVideoPicture.AccessibleName = null;
            resources.ApplyResources(this.openVideoPicture, "openVideoPicture");
            this.openVideoPicture.BackColor = System.Drawing.Color.Transparent;
            this.openVideoPicture.BackgroundImage = null;
            this.openVideoPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openVideoPicture.Font = null;
            this.openVideoPicture.Image = global::YoutubeGrabber.Properties.Resources.open_video;
            this.openVideoPicture.ImageLocation = null;
            this.openVideoPicture.Name = "openVideoPicture";
            this.openVideoPicture.TabStop = false;
            this.openVideoPicture.Click += new System.EventHandler(this.openLink_LinkClicked);
            // 
            // Complete
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.BackgroundImage = null;
            this.Controls.Add(this.openVideoPicture);
            this.Controls.Add(this.makeRingtonePicture);
            this.Controls.Add(this.linkLabelEmailVideo);
            this.Controls.Add(this.reasonsLink);
            this.Controls.Add(this.tellFriendsLink);
            this.Controls.Add(this.startNewPicture);
            this.Controls.Add(this.openLink);
            this.Controls.Add(this.pictureBox2);
            this.Font = null;
            this.Name = "Complete";
            this.Load += new System.EventHandler(this.Complete_Load);
            ((System.ComponentModel.ISupportInitialize)(this.makeRingtonePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startNewPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openVideoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.LinkLabel openLink;
        private System.Windows.Forms.PictureBox startNewPicture;
        private System.Windows.Forms.LinkLabel reasonsLink;
        private System.Windows.Forms.LinkLabel tellFriendsLink;
        private System.Windows.Forms.LinkLabel linkLabelEmailVideo;
        private System.Windows.Forms.PictureBox makeRingtonePicture;
        private System.Windows.Forms.PictureBox openVideoPicture;
    }
}
