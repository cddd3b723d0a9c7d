using System.Windows.Forms;
using System.Drawing;

namespace AllaVik.Business.Controls
{
    /// <summary>
    /// representents a link label that can blink 
    /// </summary>
    public class BlinkableLinkLabel : LinkLabel
    {
        /// <summary>
        /// Redefines ForeColor property to represent active link color for blinking effect.
        /// </summary>
        public new System.Drawing.Color ForeColor 
        {
            get
            {
                // This hides rather than overrides ForeColor. Code holding the label as Control or
                // LinkLabel, such as BlinkTimer, sets the base ForeColor instead.
                return this.ActiveLinkColor;
            }
            set
            {
                this.ActiveLinkColor = value;
            }
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        public BlinkableLinkLabel() { }
    }
}
