/*
 * Modal dialog listing the page's resolutions with the first preselected. OK, Enter or a
 * double-click closes it with DialogResult.OK, and Selection then returns the chosen item.
 */
using System;
using System.Windows.Forms;
using MovieFinder;

namespace YoutubeGrabber
{
    /// <summary>
    /// Lets the user pick one of the qualities a page offers; Selection is the first until then.
    /// </summary>
    public class ResolutionSelectorPopup : Form
    {
        private readonly ListBox list = new ListBox();

        public ResolutionSelectorPopup(ExtendedFinder.Resolution[] resolutions)
        {
            Text = "Select quality";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(200, 150);

            list.SetBounds(10, 10, 180, 100);
            list.Items.AddRange(resolutions);
            // An empty array makes this throw, since index 0 does not exist.
            list.SelectedIndex = 0;
            // Setting DialogResult closes the dialog when it is shown modally.
            list.DoubleClick += delegate { DialogResult = DialogResult.OK; };

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(115, 116, 75, 24);

            Controls.Add(list);
            Controls.Add(okButton);
            AcceptButton = okButton;
        }

        public ExtendedFinder.Resolution Selection
        {
            // The list holds the Resolution objects themselves, so the cast returns the original
            // item.
            get { return (ExtendedFinder.Resolution)list.SelectedItem; }
        }
    }
}
