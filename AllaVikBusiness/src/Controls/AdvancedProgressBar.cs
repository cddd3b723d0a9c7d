using System;
using System.Drawing;
using System.Windows.Forms;

namespace AllaVik.Business.Controls
{
    /// <summary>
    /// represents a progress bar that can have custom images as bar unit
    /// </summary>
    public class AdvancedProgressBar : Control
    {
        #region Variables

        private int progress; // progress percentage (0-100)
        private Image emptyBar; // image representing one empty unit
        private Image fullBar; // image representing one full unit

        #endregion Variables

        #region Properties

        /// <summary>
        /// gets or sets progress bar progress (0 to 100)
        /// </summary>
        public int Progress
        {
            get
            {
                return progress;
            }

            set
            {
                // The value is stored without clamping; only the paint step bounds how much is
                // drawn. Each change repaints.
                this.progress = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// gets or sets the image used as empty bar unit
        /// </summary>
        public Image EmptyBar
        {
            get
            {
                return emptyBar;
            }

            set
            {
                // This does not repaint or resize; the new image appears on the next paint, and
                // the control keeps its size.
                emptyBar = value;
            }
        }

        /// <summary>
        /// gets or sets the image used as full bar unit
        /// </summary>
        public Image FullBar
        {
            get
            {
                return fullBar;
            }

            set
            {
                fullBar = value;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public AdvancedProgressBar()
        {
            InitStyles();
            this.progress = 0;
            
            // default param for image of the empty bar unit
            emptyBar = new Bitmap(200, 30);
            using (Graphics g = Graphics.FromImage(emptyBar))
            {
                g.FillRectangle(Brushes.Blue, 0, 0, emptyBar.Width, emptyBar.Height);
            }

            // default param for image of the full bar unit
            fullBar = new Bitmap(200, 30);
            using (Graphics g = Graphics.FromImage(fullBar))
            {
                g.FillRectangle(Brushes.Brown, 0, 0, fullBar.Width, fullBar.Height);
            }
            // The control is sized to the default empty image. Assigning EmptyBar later does not
            // change it.
            this.Size = emptyBar.Size; // the size of the control should be the size of the empty unit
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
            // SupportsTransparentBackColor must be set before BackColor, or the transparent colour
            // is rejected.
            this.BackColor = Color.FromArgb(0, 0, 0, 0);
        }

        #endregion Style init

        #region Paint

        /// <summary>
        /// paints the control
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // draw empty units
            e.Graphics.DrawImageUnscaledAndClipped(emptyBar, new Rectangle(0, 0, emptyBar.Width, emptyBar.Height));

            //draw full units
            if (progress != 0)
            {
                // The full image is cropped to the progress share of its width. For example, a
                // width of 200 at progress 45 gives 200 * 0.01 * 45 = 90 pixels. Above 100 the
                // rectangle grows wider than the image, but an unscaled draw never exceeds the
                // image width.
                e.Graphics.DrawImageUnscaledAndClipped(fullBar, new Rectangle(0, 0, (int)(fullBar.Width * 0.01 * progress), fullBar.Height));
            }
            base.OnPaint(e);
        }

        #endregion Paint
    }
}
