/*
 * A Control that paints its own Text in ForeColor at the top-left corner over a fully transparent
 * background, with optional anti-aliasing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

namespace AllaVik.Business.Controls
{
    public class TransparentLabel : Control
    {
        bool antiAliasing;

        public bool AntiAliasing
        {
            get { return antiAliasing; }
            set { antiAliasing = value; }
        }
        public TransparentLabel()
        {
            InitStyles();
        }

        private void InitStyles()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Alpha 0 is accepted only because SupportsTransparentBackColor was set first; without
            // that style the BackColor setter rejects transparent colors.
            BackColor = Color.FromArgb(0, 0, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // When false, no hint is set and the Graphics keeps its default text rendering.
            if (antiAliasing)
            {
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            }

            using (var brush = new SolidBrush(ForeColor))
            {
                // Text is drawn from (0,0) with no layout rectangle, so it does not wrap.
                e.Graphics.DrawString(Text, Font, brush, 0, 0);
            }

            base.OnPaint(e);
        }
    }
}
