using System;
using System.Drawing;
using System.Windows.Forms;

namespace AllaVik.Business.Controls
{
    // Represents a button which has three states: normal, mouse on and mouse down (active)
    public class AdvancedButton : Control
    {
        #region Variables

        // three images, one for normal state, one for mouse on state and one for active (mouse down) state
        private Image normal;
        private Image mouseOn;
        private Image active;
        private ToolTip tooltip;
        private string tooltip_string;

        #endregion Variables

        #region Properties

        // sets image for normal state
        public Image ImageNormal
        {
            get
            {
                return normal;
            }
            set
            {
                normal = value;
                // The control takes the size of the normal image, so setting this after sizing the
                // button overrides that size. The value must not be null.
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        // sets image for mouse on state
        public Image ImageMouseOn
        {
            get
            {
                return mouseOn;
            }
            set
            {
                mouseOn = value;
            }
        }

        // sets image for active (mouse down) state
        public Image ImageActive
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        // tooltip string displayed when mouse hovers over button
        public string ToolTipString
        {
            get
            {
                return tooltip_string;
            }
            set
            {
                tooltip_string = value;
                tooltip.SetToolTip(this, tooltip_string);
            }
        }

        #endregion Properties

        #region Constructors

        // default constructor
        public AdvancedButton()
        {
            // Blank placeholders give OnPaint something to draw before real images are assigned.
            // They are stretched to the 40x40 size.
            normal = new Bitmap(20, 20);
            mouseOn = new Bitmap(20, 20);
            active = new Bitmap(20, 20);
            this.Size = new Size(40, 40);
            InitStyles();
            Enabled = true;
            // The tooltip must exist before ToolTipString is set, because its setter calls
            // SetToolTip.
            tooltip = new ToolTip();
            tooltip.ShowAlways = true;
        }

        // constructor with name, location, width, height, state images, parent and tooltip string supplied
        public AdvancedButton(string name, int x, int y, int width, int height, Control parent, Image active, Image normal, Image mouseOn, string tooltip)
        {
            this.Name = name;
            this.Bounds = new Rectangle(x, y, width, height);
            this.Parent = parent;
            this.Width = width;
            this.Height = height;
            // Fields are assigned directly, so the button keeps width and height here and the
            // images are stretched to fit. The ImageNormal setter would instead resize it to the
            // image.
            this.normal = normal;
            this.mouseOn = mouseOn;
            this.active = active;
            this.tooltip = new ToolTip();
            this.tooltip_string = tooltip;
            this.tooltip.SetToolTip(this, tooltip);
            this.tooltip.ShowAlways = true;
            InitStyles();
            this.Enabled = true;
        }

        #endregion Constructors

        #region Style init

        // custom painting init
        private void InitStyles()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // An alpha of 0 is accepted only because SupportsTransparentBackColor is set first.
            // Without that style, BackColor rejects non-opaque colours.
            this.BackColor = Color.FromArgb(0, 0, 0, 0);
        }

        #endregion Style init

        #region Event handlers

        /// <summary>
        /// on size changed redraws the button
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Images are drawn stretched to the current size, so a resize needs a full repaint.
            base.OnSizeChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// on location changed redraws the button
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// on mouse enter redraws the button
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            // OnPaint works out the state from the cursor position and Capture, so mouse handlers
            // only need to request a repaint.
            base.OnMouseEnter(e);
            this.Invalidate();
        }

        /// <summary>
        /// on mouse leave redraws the button
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        /// <summary>
        /// on mouse down redraws the button
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Invalidate();
        }

        /// <summary>
        /// on mouse up redraws the button
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.Invalidate();
        }

        /// <summary>
        /// on button paint redraws the button
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A disabled button draws nothing and shows only its transparent background.
            if (Enabled)
            {
                // Hover is a hit test on the parent: the button counts as hovered only when it is
                // the parent's child under the cursor. This requires Parent to be set before the
                // first paint.
                if (this.Parent.GetChildAtPoint(this.Parent.PointToClient(MousePosition)) == this)
                {
                    // Capture is true while a mouse button pressed on this control is still held.
                    if (Capture)
                    {
                        e.Graphics.DrawImage(active, 0, 0, this.Width, this.Height);
                    }
                    else
                        e.Graphics.DrawImage(mouseOn, 0, 0, this.Width, this.Height);
                }
                else e.Graphics.DrawImage(normal, 0, 0, this.Width, this.Height);
            }
        }

        #endregion Event handlers
    }
}
