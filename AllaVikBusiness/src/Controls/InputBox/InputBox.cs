/*
 * Shows a modal one-line text prompt and returns whether OK closed it, together with the text
 * typed. Show builds the form, runs it with ShowDialog and reads the text box after the dialog
 * closes but before the using block disposes it. The OK button carries no DialogResult of its own.
 * Its click handler first runs the optional validator and sets DialogResult.OK only when the
 * validator leaves Cancel false. Otherwise the validator's Message appears in red and the box
 * stays open. Cancel, Escape or the close box end with a result whose OK is false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AllaVik.Business.Controls.InputBox
{
    /// <summary>
    /// Text holds the box's contents whether or not OK was chosen.
    /// </summary>
    public class InputBoxResult
    {
        public bool OK { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Set Cancel to keep the box open; it then shows Message.
    /// </summary>
    public class InputBoxValidatingArgs : EventArgs
    {
        public string Text { get; set; }
        public bool Cancel { get; set; }
        public string Message { get; set; }
    }

    public delegate void InputBoxValidatingHandler(object sender, InputBoxValidatingArgs e);

    /// <summary>
    /// A small modal dialog that asks for one line of text.
    /// </summary>
    public class InputBox : Form
    {
        private readonly TextBox textBox = new TextBox();
        private readonly Label messageLabel = new Label();
        private readonly InputBoxValidatingHandler validator;

        /// <summary>
        /// Private, so callers go through Show, which owns and disposes the form.
        /// </summary>
        private InputBox(string prompt, string title, string defaultText, InputBoxValidatingHandler validator)
        {
            this.validator = validator;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            Label promptLabel = new Label();
            promptLabel.Text = prompt;
            promptLabel.SetBounds(10, 10, 280, 16);
            textBox.Text = defaultText;
            textBox.SetBounds(10, 30, 280, 20);
            messageLabel.ForeColor = Color.Red;
            messageLabel.SetBounds(10, 54, 280, 16);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.SetBounds(134, 76, 75, 24);
            // OK closes the box only through this handler, so a failed validation can keep it
            // open. Enter triggers the handler too, because okButton is the AcceptButton.
            okButton.Click += OkClickHandler;
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(215, 76, 75, 24);

            Controls.AddRange(new Control[] { promptLabel, textBox, messageLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public static InputBoxResult Show(string prompt, string title, string defaultText, InputBoxValidatingHandler validator)
        {
            using (InputBox box = new InputBox(prompt, title, defaultText, validator))
            {
                InputBoxResult result = new InputBoxResult();
                result.OK = box.ShowDialog() == DialogResult.OK;
                // Read inside the using block, while the control still exists. A cancelled box
                // still returns whatever was typed.
                result.Text = box.textBox.Text;
                return result;
            }
        }

        private void OkClickHandler(object sender, EventArgs e)
        {
            if (validator != null)
            {
                InputBoxValidatingArgs args = new InputBoxValidatingArgs();
                args.Text = textBox.Text;
                validator(this, args);
                if (args.Cancel)
                {
                    // Replaces any earlier message, so only the latest refusal shows.
                    messageLabel.Text = args.Message;
                    return;
                }
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
