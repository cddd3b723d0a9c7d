/*
 * Lists the languages that have string resources as small white links laid out from right to left,
 * English first. Clicking a link raises LanguageSelected with that link's culture. The other
 * cultures come from files named like the dispatcher's resource file with a culture part inserted
 * before ".resources".
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AllaVik.Business.Tools;

namespace AllaVik.Business.Controls
{
    public delegate void LanguageSelectionHandler(CultureInfo culture);

    /// <summary>
    /// Offers the languages the program has strings for: English, whose strings are the
    /// ResourceDispatcher's file, and one for each culture's file beside it. Choosing one raises
    /// LanguageSelected.
    /// </summary>
    public class LanguageBar : UserControl
    {
        public event LanguageSelectionHandler LanguageSelected;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AddLanguage(new CultureInfo("en"));

            // Backslashes become the platform separator, so the path also works where the
            // separator is a slash.
            string resourceFile = ResourceDispatcher.Current.ResourceFile.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(resourceFile), Path.GetFileNameWithoutExtension(resourceFile) + ".*.resources"))
            {
                // For "res.de.resources", dropping ".resources" leaves "res.de", whose extension
                // ".de" without its dot is the culture name.
                AddLanguage(new CultureInfo(Path.GetExtension(Path.GetFileNameWithoutExtension(file)).Substring(1)));
            }
        }

        private void AddLanguage(CultureInfo culture)
        {
            LinkLabel link = new LinkLabel();
            link.Text = culture.TwoLetterISOLanguageName.ToUpperInvariant();
            link.Name = culture.Name;
            link.LinkColor = System.Drawing.Color.White;
            // Each link sits 30 pixels left of the previous one, measured from the right edge: the
            // first at Width-30, the second at Width-60.
            link.SetBounds(Width - 30 * (Controls.Count + 1), 2, 28, 18);
            // The anonymous method captures this call's culture, so each link reports its own.
            link.LinkClicked += delegate
            {
                if (LanguageSelected != null)
                {
                    LanguageSelected(culture);
                }
            };
            Controls.Add(link);
        }
    }
}
