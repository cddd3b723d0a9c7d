using System.Windows.Forms;
using System.Drawing;

namespace AllaVik.Business.Controls
{
    /// <summary>
    /// represents a link label that can blink 
    /// </summary>
    public class BlinkableLinkLabel : LinkLabel
    {
        /// <summary>
        /// Redefines ForeColor property to represent active link color for blinking effect.
        /// </summary>
        public override System.Drawing.Color ForeColor 
        {
            get
            {
                // Overridden, so code holding the label as Control, such as BlinkTimer, reaches it too.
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
