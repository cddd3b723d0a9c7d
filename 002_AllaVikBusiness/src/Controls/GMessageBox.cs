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
            MessageBox.Show(text, Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void ShowInfo(string text)
        {
            MessageBox.Show(text, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static Result ShowQuestion(string text)
        {
            return MessageBox.Show(text, Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK
                ? Result.OK : Result.Cancel;
        }
    }
}
