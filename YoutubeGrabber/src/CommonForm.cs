/*
 * Base user control for the app's pages. It lays a fixed-size background picture over the control,
 * moves selected child controls onto it, flashes a control's text color, and reapplies localized
 * resources. Decorate must run before ChangeLanguage, because ChangeLanguage walks
 * background.Controls and background is only created in AddBackground. Blink and its tick handler
 * share the timer field, and a non-null timer means a blink is still running.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using AllaVik.Business.Controls;
using AllaVik.Business.Tools;
using System.ComponentModel;
using YoutubeGrabber.Properties;
using System.Windows.Forms;
using System.Drawing;

namespace YoutubeGrabber
{
    /// <summary>
    /// Base page with a background image and shared helpers
    /// </summary>
    public partial class CommonForm : UserControl
    {
        /// <summary>
        /// Decorate form
        /// </summary>
        /// <param name="where"></param>
        protected void Decorate(Control where)
        {
            // Each call creates a new background picture, adds it and replaces the field.
            AddBackground();

            // Matching uses exact runtime types through GetType, so a control whose type is not in
            // this list, such as a TextBox, stays where it is.
            List<Type> allowedChildren = new List<Type>();
            allowedChildren.Add(typeof(Label));
            allowedChildren.Add(typeof(LinkLabel));
            allowedChildren.Add(typeof(PictureBox));
            allowedChildren.Add(typeof(GroupBox));
            allowedChildren.Add(typeof(Button));
            allowedChildren.Add(typeof(RadioButton));
            allowedChildren.Add(typeof(CheckBox));
            allowedChildren.Add(typeof(BlinkableLinkLabel));

            // Controls are collected first because setting Parent removes them from
            // where.Controls, and that would break the enumeration below.
            List<Control> controlsToMove = new List<Control>();

            foreach (Control control in where.Controls)
            {
                // The background was just added to this.Controls, so when where is this it would
                // otherwise be parented to itself.
                if (control == background)
                {
                    continue;
                }

                if (allowedChildren.Contains(control.GetType()))
                {
                    controlsToMove.Add(control);
                }
            }

            foreach (Control control in controlsToMove)
            {
                // A Tag of "NotDecorate" keeps the control's own BackColor, but the control is
                // still moved.
                if (control.Tag == null || control.Tag.ToString() != "NotDecorate")
                {
                    control.BackColor = Color.Transparent;
                }

                // With the picture as parent, a Transparent back color shows the background image
                // behind the control.
                control.Parent = background;
            }
            
        }

        #region Blink component
        
        private BlinkTimer timer;

        /// <summary>
        /// Make diode blinking
        /// </summary>
        /// <param name="control"></param>
        public void Blink(Control control)
        {
            // Only one blink runs at a time, and further calls are ignored until the tick handler
            // clears timer.
            if (timer != null)
            {
                return;
            }

            timer = new BlinkTimer(control);
            timer.Interval = 100;
            timer.Tick += new EventHandler(BlinkTimer_Tick);
            timer.Start();
        }

        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            timer.BlinkCount++;
            // Once the count passes BlinkCountMax, the own color is restored and timer is cleared
            // so Blink can start again.
            if (timer.BlinkCount > timer.BlinkCountMax)
            {
                timer.Stop();
                timer.Control.ForeColor = timer.OwnColor;
                
                timer = null;
                
                return;
            }

            // Toggles the color: BlinkColor becomes OwnColor, and any other color becomes
            // BlinkColor.
            timer.Control.ForeColor = timer.Control.ForeColor == timer.BlinkColor ? timer.OwnColor : timer.BlinkColor;
        }

        #endregion

        private PictureBox background;

        private void AddBackground()
        {
            background = new PictureBox();
            background.Image = Resources.background;
            background.Location = new Point(0, 0);
            background.Name = "background";
            // Fixed size that does not follow the control's size.
            background.Size = new Size(308, 468);
            background.TabIndex = 0;
            background.TabStop = false;

            this.Controls.Add(background);
        }

        /// <summary>
        /// Changes the form's resource culture
        /// </summary>
        protected void ChangeLanguage(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            ResourceDispatcher.Current.Culture = culture;

            // GetType returns the derived page's type, so its resources are loaded and their keys
            // match the control names set in that page's designer.
            ComponentResourceManager resources = new ComponentResourceManager(GetType());

            foreach (Control control in Controls)
            {
                resources.ApplyResources(control, control.Name);
            }

            // Controls moved by Decorate are no longer in Controls, so they need this second pass.
            foreach (Control control in background.Controls)
            {
                resources.ApplyResources(control, control.Name);
            }
        }
    }
}
