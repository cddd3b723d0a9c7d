using System.Globalization;
using System.Windows.Forms;

namespace AllaVik.Business.Controls
{
    public delegate void LanguageSelectionHandler(CultureInfo culture);

    /// <summary>
    /// Offers the languages the program has strings for; choosing one raises LanguageSelected.
    /// </summary>
    public class LanguageBar : UserControl
    {
        public event LanguageSelectionHandler LanguageSelected;
    }
}
