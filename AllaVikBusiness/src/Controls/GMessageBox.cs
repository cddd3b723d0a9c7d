using System;
using System.Configuration;
using System.Windows.Forms;

namespace AllaVik.Business.Controls
{
    /// <summary>
    /// Message boxes titled with the program's name.
    /// </summary>
    public static class GMessageBox
    {
        public enum Result
        {
            OK,
            Cancel
        }

        private static string Title
        {
            get { return ConfigurationManager.AppSettings["appName"]; }
        }

        public static void ShowExclamation(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void ShowInfo(string text)
        {
            Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static Result ShowQuestion(string text)
        {
            return Show(text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK ? Result.OK : Result.Cancel;
        }

        /// <summary>
        /// The box shows on the thread of the program's window, whichever thread asks: Mono can't
        /// paint windows of two threads at once.
        /// </summary>
        private static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Form window = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (window != null && window.InvokeRequired)
            {
                return (DialogResult)window.Invoke(new Func<DialogResult>(delegate { return Show(text, buttons, icon); }));
            }
            return MessageBox.Show(text, Title, buttons, icon);
        }
    }
}
