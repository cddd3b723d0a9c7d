/*
 * Window width is fixed at 359; height is 360 plus 22 per format, so 3 formats give 359×426.
 */
using System.Drawing;
using AllaVik.Business.Multimedia;

namespace AllaVik.Business.Design.Tools
{
    public static class SizeCalculator
    {
        public static Size CalculateAppWindowSize()
        {
            return new Size(359, 360 + 22*FormatCollection.Instance.Count);
        }
    }
}
