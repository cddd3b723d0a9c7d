/*
 * Tests the shared control library and its static helpers apart from the main window. Custom
 * controls are painted onto a white bitmap by calling their protected OnPaint through Ui.Invoke,
 * and the test then reads single pixels. Filled supplies the solid bitmaps used both as state
 * images and as that background. The blink timer is watched through the ForeColorChanged events it
 * causes while Ui pumps messages. The FFmpeg parsers are given sample console lines.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using AllaVik.Business.Controls;
using AllaVik.Business.Design.Tools;
using AllaVik.Business.FFMpeg;
using AllaVik.Business.FormBase;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Solid bitmap, 20 by 20 pixels unless sized otherwise, so any pixel read back can be
        /// compared with a single colour.
        /// </summary>
        private static Bitmap Filled(Color color, int width = 20, int height = 20)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        /// <summary>
        /// What the control's OnPaint draws on a bitmap of its size.
        /// </summary>
        private static Bitmap Paint(Control control, Action<Graphics> check = null)
        {
            // A white start means any pixel the control does not touch reads as white.
            Bitmap bitmap = Filled(Color.White, control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // OnPaint is protected, so it is called by reflection, with the whole client area
                // as the clip.
                Ui.Invoke(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
                // check runs while the Graphics is still alive, so it can read settings OnPaint
                // left on it, such as the text rendering hint.
                if (check != null)
                {
                    check(g);
                }
            }
            return bitmap;
        }

        [Fact]
        public void AdvancedButtonDrawsTheImageOfItsState()
        {
            using (Form form = new Form { StartPosition = FormStartPosition.Manual, ClientSize = new Size(200, 200) })
            {
                AdvancedButton button = new AdvancedButton { ImageNormal = Filled(Color.Red), ImageMouseOn = Filled(Color.Green), ImageActive = Filled(Color.Blue) };
                form.Controls.Add(button);
                // The form must be shown so the mouse position can be related to the button.
                form.Show();
                Assert.Equal(Color.Red.ToArgb(), Paint(button).GetPixel(5, 5).ToArgb());

                // Moves the form so that its client origin sits 10 pixels up and left of the
                // mouse. The pointer then lands at client point (10, 10), where the button sits.
                // DoEvents lets the button see the mouse enter.
                form.Location = Point.Subtract(Control.MousePosition, (Size)form.PointToScreen(Point.Empty)) + (Size)form.Location + new Size(-10, -10);
                Application.DoEvents();
                Assert.Equal(Color.Green.ToArgb(), Paint(button).GetPixel(5, 5).ToArgb());
                // With the mouse captured, the button draws ImageActive instead of the hover
                // image.
                button.Capture = true;
                Assert.Equal(Color.Blue.ToArgb(), Paint(button).GetPixel(5, 5).ToArgb());
            }
        }

        [Fact]
        public void AdvancedProgressBarFillsItsShareOfColumns()
        {
            AdvancedProgressBar bar = new AdvancedProgressBar { Progress = 45 };
            Bitmap painted = Paint(bar);

            // The fill ends between columns 89 and 90, so Progress 45 covers exactly 90 columns.
            Assert.Equal(Color.Brown.ToArgb(), painted.GetPixel(89, 15).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), painted.GetPixel(90, 15).ToArgb());
        }

        [Fact]
        public void TransparentLabelDrawsItsTextAntiAliasedOnRequest()
        {
            TransparentLabel label = new TransparentLabel { Text = "Text", ForeColor = Color.Black, AntiAliasing = true, Size = new Size(60, 20) };
            TextRenderingHint hint = TextRenderingHint.SystemDefault;
            Bitmap painted = Paint(label, g => hint = g.TextRenderingHint);

            // AntiAliasing must set the hint on the Graphics OnPaint uses.
            Assert.Equal(TextRenderingHint.AntiAlias, hint);
            // Any pixel below half brightness shows that black text was drawn on the white
            // background. Glyph pixels vary by font, so only their presence is checked.
            bool drawn = false;
            for (int x = 0; x < 60; x++)
            {
                for (int y = 0; y < 20; y++)
                {
                    drawn |= painted.GetPixel(x, y).GetBrightness() < 0.5;
                }
            }
            Assert.True(drawn);
        }

        [Fact]
        public void BlinkTimerBlinksThenGivesTheColourBack()
        {
            using (Ui ui = new Ui())
            {
                Label label = new Label { ForeColor = Color.Green };
                System.Collections.Generic.List<Color> colours = new System.Collections.Generic.List<Color>();
                label.ForeColorChanged += delegate { colours.Add(label.ForeColor); };
                // Within the 1.5 seconds waited, Blink switches to OrangeRed and back three times,
                // and each switch fires ForeColorChanged once.
                BlinkTimer.Blink(label);

                ui.Wait(1500);
                Assert.Equal(new[] { Color.OrangeRed, Color.Green, Color.OrangeRed, Color.Green, Color.OrangeRed, Color.Green }, colours);

                // Blinking again while the blink colour shows still ends on the label's own colour.
                BlinkTimer.Blink(label);
                // Pumps until the blink colour shows, so the second Blink starts while the label
                // is OrangeRed rather than its own colour.
                Assert.True(ui.Pump(() => label.ForeColor == Color.OrangeRed));
                BlinkTimer.Blink(label);
                ui.Wait(1500);
                Assert.Equal(Color.Green, label.ForeColor);
            }
        }

        [Fact]
        public void BlinkableLinkLabelForeColorIsTheActiveLinkColour()
        {
            BlinkableLinkLabel link = new BlinkableLinkLabel { ForeColor = Color.OrangeRed };
            // Setting ForeColor carries over to ActiveLinkColor.
            Assert.Equal(Color.OrangeRed, link.ActiveLinkColor);
        }

        [Fact]
        public void SizeCalculatorGrowsWithTheFormats()
        {
            // Width is fixed at 359. Height is 360 plus 22 per format, so two formats give 404.
            Assert.Equal(new Size(359, 360 + 22 * AllaVik.Business.Multimedia.FormatCollection.Instance.Count), SizeCalculator.CalculateAppWindowSize());
        }

        [Fact]
        public void FormsContainerBaseShowsOnePageAtATime()
        {
            using (FormsContainerBase container = new FormsContainerBase())
            {
                UserControl first = new UserControl(), second = new UserControl();
                container.Show();
                // Each Add shows the new page and hides the one before, so only the last one added
                // is visible.
                container.Add("first", first);
                container.Add("second", second);
                Assert.Equal(new[] { false, true }, new[] { first.Visible, second.Visible });

                // Pop brings back the named page and hides the others. An unknown name neither
                // throws nor changes which page shows.
                container.Pop("first");
                container.Pop("unknown");
                Assert.Equal(new[] { true, false }, new[] { first.Visible, second.Visible });
            }
        }

        [Fact]
        public void FFMpegUtilitiesReadDurationAndProgress()
        {
            // 00:01:30.50 is 60 + 30.5 = 90.5 seconds. A Duration of N/A reads as 0.
            Assert.Equal(90.5, FFMpegUtilities.GetInputMovieDuration("  Duration: 00:01:30.50, start: 0.000000, bitrate: 243 kb/s"));
            Assert.Equal(0, FFMpegUtilities.GetInputMovieDuration("  Duration: N/A, bitrate: N/A"));
            // This parser takes time as plain seconds.
            Assert.Equal(12.34, FFMpegUtilities.GetConversionProgressMovieDuration("frame=  40 fps=0.0 q=2.0 size=  120kB time=12.34 bitrate= 243.7kbits/s"));
            // This parser reads hh:mm:ss.ff, here 1 minute 4.02 seconds = 64.02, compared to 3
            // decimals.
            Assert.Equal(64.02, FFMpegUtilities.GetConversion11ProgressMovieDuration("size=      64kB time=00:01:04.02 bitrate= 131.1kbits/s speed=64.5x"), 3);
            // Given an hh:mm:ss time, the plain-seconds parser returns 0.
            Assert.Equal(0, FFMpegUtilities.GetConversionProgressMovieDuration("frame=  40 fps=0.0 q=2.0 size=  120kB time=00:00:04.02 bitrate= 243.7kbits/s"));
        }
    }
}
