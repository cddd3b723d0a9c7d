namespace YoutubeGrabber
{
    partial class Start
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.tellFriendsLink = new System.Windows.Forms.LinkLabel();
            this.reasonsLink = new System.Windows.Forms.LinkLabel();
            this.url = new System.Windows.Forms.TextBox();
            this.urlLink = new System.Windows.Forms.Label();
            this.urlExplainLink = new System.Windows.Forms.Label();
            this.formatCombo = new System.Windows.Forms.ComboBox();
            this.formatLink = new System.Windows.Forms.Label();
            this.destinationLink = new System.Windows.Forms.Label();
            this.startPicture = new System.Windows.Forms.PictureBox();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboBoxResolution = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.linkLabelSupportedSites = new System.Windows.Forms.LinkLabel();
            this.linkLabelUpgrade = new System.Windows.Forms.LinkLabel();
            this.languageBarStart = new AllaVik.Business.Controls.LanguageBar();
            this.linkLabelSetFileName = new System.Windows.Forms.LinkLabel();
            this.labelBuildNo = new System.Windows.Forms.Label();
            this.checkBoxHd = new System.Windows.Forms.CheckBox();
            this.linkLabelTutorial = new System.Windows.Forms.LinkLabel();
            this.linkLabelUpdates = new AllaVik.Business.Controls.BlinkableLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // tellFriendsLink
            // 
            resources.ApplyResources(this.tellFriendsLink, "tellFriendsLink");
            this.tellFriendsLink.BackColor = System.Drawing.Color.Transparent;
            this.tellFriendsLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tellFriendsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.tellFriendsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.tellFriendsLink.LinkColor = System.Drawing.Color.White;
            this.tellFriendsLink.Name = "tellFriendsLink";
            this.tellFriendsLink.TabStop = true;
            this.tellFriendsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TellAFriendHandler);
            // 
            // reasonsLink
            // 
            resources.ApplyResources(this.reasonsLink, "reasonsLink");
            this.reasonsLink.BackColor = System.Drawing.Color.Transparent;
            this.reasonsLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.reasonsLink.DisabledLinkColor = System.Drawing.Color.Gray;
            this.reasonsLink.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.reasonsLink.LinkColor = System.Drawing.Color.White;
            this.reasonsLink.Name = "reasonsLink";
            this.reasonsLink.TabStop = true;
            // 
            // url
            // 
            resources.ApplyResources(this.url, "url");
            this.url.Name = "url";
            // 
            // urlLink
            // 
            resources.ApplyResources(this.urlLink, "urlLink");
            this.urlLink.BackColor = System.Drawing.Color.Transparent;
            this.urlLink.ForeColor = System.Drawing.Color.White;
            this.urlLink.Name = "urlLink";
            // 
            // urlExplainLink
            // 
            resources.ApplyResources(this.urlExplainLink, "urlExplainLink");
            this.urlExplainLink.BackColor = System.Drawing.Color.Transparent;
            this.urlExplainLink.ForeColor = System.Drawing.Color.FromArgb(212, 214, 214);
            this.urlExplainLink.Name = "urlExplainLink";
            // 
            // formatCombo
            // 
            this.formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatCombo.FormattingEnabled = true;
            resources.ApplyResources(this.formatCombo, "formatCombo");
            this.formatCombo.Name = "formatCombo";
            // 
            // formatLink
            // 
            resources.ApplyResources(this.formatLink, "formatLink");
            this.formatLink.BackColor = System.Drawing.Color.Transparent;
            this.formatLink.ForeColor = System.Drawing.Color.White;
            this.formatLink.Name = "formatLink";
            // 
            // destinationLink
            // 
            resources.ApplyResources(this.destinationLink, "destinationLink");
            this.destinationLink.BackColor = System.Drawing.Color.Transparent;
            this.destinationLink.ForeColor = System.Drawing.Color.White;
            this.destinationLink.Name = "destinationLink";
            // 
            // startPicture
            // 
            this.startPicture.BackColor = System.Drawing.Color.Transparent;
            this.startPicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startPicture.Image = global::YoutubeGrabber.Properties.Resources.start_download;
            resources.ApplyResources(this.startPicture, "startPicture");
            this.startPicture.Name = "startPicture";
            this.startPicture.TabStop = false;
            this.startPicture.Click += new System.EventHandler(this.StartPicture_Click);
            // 
            // textBoxFolder
            // 
            resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
            this.textBoxFolder.Name = "textBoxFolder";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // comboBoxResolution
            // 
            this.comboBoxResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResolution.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxResolution, "comboBoxResolution");
            this.comboBoxResolution.Name = "comboBoxResolution";
            // 
            // labelSize
            // 
            resources.ApplyResources(this.labelSize, "labelSize");
            this.labelSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSize.ForeColor = System.Drawing.Color.White;
            this.labelSize.Name = "labelSize";
            // 
            // linkLabelSupportedSites
            // 
            this.linkLabelSupportedSites.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            resources.ApplyResources(this.linkLabelSupportedSites, "linkLabelSupportedSites");
            this.linkLabelSupportedSites.LinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelSupportedSites.Name = "linkLabelSupportedSites";
            this.linkLabelSupportedSites.TabStop = true;
            this.linkLabelSupportedSites.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelSupportedSites.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSupportedSites_LinkClicked);
            // 
            // linkLabelUpgrade
            // 
            this.linkLabelUpgrade.ActiveLinkColor = System.Drawing.Color.Maroon;
            resources.ApplyResources(this.linkLabelUpgrade, "linkLabelUpgrade");
            this.linkLabelUpgrade.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelUpgrade.ForeColor = System.Drawing.Color.Black;
            this.linkLabelUpgrade.LinkColor = System.Drawing.Color.White;
            this.linkLabelUpgrade.Name = "linkLabelUpgrade";
            this.linkLabelUpgrade.TabStop = true;
            this.linkLabelUpgrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.UpgradeClickHandler);
            // 
            // languageBarStart
            // 
            this.languageBarStart.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.languageBarStart, "languageBarStart");
            this.languageBarStart.Name = "languageBarStart";
            this.languageBarStart.LanguageSelected += new AllaVik.Business.Controls.LanguageSelectionHandler(this.LanguageSelectedHandler);
            // 
            // linkLabelSetFileName
            // 
            this.linkLabelSetFileName.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            resources.ApplyResources(this.linkLabelSetFileName, "linkLabelSetFileName");
            this.linkLabelSetFileName.LinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelSetFileName.Name = "linkLabelSetFileName";
            this.linkLabelSetFileName.TabStop = true;
            this.linkLabelSetFileName.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelSetFileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SetFileNameLinkClickHandler);
            // 
            // labelBuildNo
            // 
            resources.ApplyResources(this.labelBuildNo, "labelBuildNo");
            this.labelBuildNo.ForeColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.labelBuildNo.Name = "labelBuildNo";
            // 
            // checkBoxHd
            // 
            resources.ApplyResources(this.checkBoxHd, "checkBoxHd");
            this.checkBoxHd.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxHd.ForeColor = System.Drawing.Color.White;
            this.checkBoxHd.Name = "checkBoxHd";
            this.checkBoxHd.UseVisualStyleBackColor = false;
            // 
            // linkLabelTutorial
            // 
            this.linkLabelTutorial.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            resources.ApplyResources(this.linkLabelTutorial, "linkLabelTutorial");
            this.linkLabelTutorial.LinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelTutorial.Name = "linkLabelTutorial";
            this.linkLabelTutorial.TabStop = true;
            this.linkLabelTutorial.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelTutorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TutorialClickHandler);
            // 
            // linkLabelUpdates
            // 
            this.linkLabelUpdates.ActiveLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            resources.ApplyResources(this.linkLabelUpdates, "linkLabelUpdates");
            this.linkLabelUpdates.LinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelUpdates.Name = "linkLabelUpdates";
            this.linkLabelUpdates.TabStop = true;
            this.linkLabelUpdates.VisitedLinkColor = System.Drawing.Color.FromArgb(255, 153, 30);
            this.linkLabelUpdates.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CheckForUpdatesClickHandler);
            // 
            // Start
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.Controls.Add(this.linkLabelUpdates);
            this.Controls.Add(this.linkLabelTutorial);
            this.Controls.Add(this.checkBoxHd);
            this.Controls.Add(this.labelBuildNo);
            this.Controls.Add(this.linkLabelSetFileName);
            this.Controls.Add(this.languageBarStart);
            this.Controls.Add(this.linkLabelUpgrade);
            this.Controls.Add(this.linkLabelSupportedSites);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBoxResolution);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.startPicture);
            this.Controls.Add(this.destinationLink);
            this.Controls.Add(this.formatLink);
            this.Controls.Add(this.formatCombo);
            this.Controls.Add(this.urlExplainLink);
            this.Controls.Add(this.urlLink);
            this.Controls.Add(this.url);
            this.Controls.Add(this.reasonsLink);
            this.Controls.Add(this.tellFriendsLink);
            this.Name = "Start";
            this.Load += new System.EventHandler(this.Start_Load);
            ((System.ComponentModel.ISupportInitialize)(this.startPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel tellFriendsLink;
        private System.Windows.Forms.LinkLabel reasonsLink;
        private System.Windows.Forms.TextBox url;
        private System.Windows.Forms.Label urlLink;
        private System.Windows.Forms.Label urlExplainLink;
        private System.Windows.Forms.ComboBox formatCombo;
        private System.Windows.Forms.Label formatLink;
        private System.Windows.Forms.Label destinationLink;
        private System.Windows.Forms.PictureBox startPicture;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ComboBox comboBoxResolution;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.LinkLabel linkLabelSupportedSites;
        private System.Windows.Forms.LinkLabel linkLabelUpgrade;
        private AllaVik.Business.Controls.LanguageBar languageBarStart;
        private System.Windows.Forms.LinkLabel linkLabelSetFileName;
        private System.Windows.Forms.Label labelBuildNo;
        private System.Windows.Forms.CheckBox checkBoxHd;
        private System.Windows.Forms.LinkLabel linkLabelTutorial;
        private AllaVik.Business.Controls.BlinkableLinkLabel linkLabelUpdates;
    }
}
