using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace AllaVik.Business.Controls
{
    /// <summary>
    /// superclass for all controls that need to blink.
    /// by using this blinkTimer you can make a system wide blink for all children classes using
    /// static call of method Blink with different controls.
    /// </summary>
    public class BlinkTimer : System.Windows.Forms.Timer
    {
        private int blinkCount;
        private Color ownColor;
        private Color blinkColor = Color.OrangeRed;
        private int blinkCountMax = 6;
        private Control control;
        private static readonly Dictionary<Control, BlinkTimer> running = new Dictionary<Control, BlinkTimer>();

        /// <summary>
        /// Constructor for blinkTimer superclass.
        /// it can be used to store knowledge about first color of the control.
        /// </summary>
        /// <param name="control">The control which is blinking</param>
        public BlinkTimer(Control control) 
        {
            // store its first color to return to after the blinking is done.
            this.ownColor = control.ForeColor;
            this.control = control;
        }

        /// <summary>
        /// Call this method to make a control blink.
        /// </summary>
        /// <param name="controlToBlink">A control that you want to make blink</param>
        public static void Blink(Control controlToBlink) 
        {
            // A control already blinking starts its blink over, keeping the colour it had before.
            BlinkTimer blinkTimer;
            if (running.TryGetValue(controlToBlink, out blinkTimer))
            {
                blinkTimer.BlinkCount = 0;
                return;
            }
            blinkTimer = new BlinkTimer(controlToBlink);
            running[controlToBlink] = blinkTimer;
            blinkTimer.Interval = 100; // faster than 100 is sometimes too fast for the eye to notice. It can only be slowed if desired.
            // This is a Windows Forms timer, so ticks run on the UI thread and may set ForeColor
            // directly. Blink must be called from a thread with a message loop.
            blinkTimer.Tick += new EventHandler(BlinkTimer_Tick);
            blinkTimer.Start();            
        }

        /// <summary>
        /// Change color at each tick.
        /// Stop the timer after BlinkCountMax color changes.
        /// </summary>
        private static void BlinkTimer_Tick(object sender, EventArgs e)
        {
            // The handler is only attached in Blink, so the sender is always a BlinkTimer.
            BlinkTimer blinkTimer = sender as BlinkTimer;
            // With a maximum of 6, ticks 1 to 6 alternate blink and own colour, giving three
            // flashes. Tick 7 restores the colour, about 700 ms after start.
            blinkTimer.BlinkCount++; // how many changes have we made?
            if (blinkTimer.BlinkCount > blinkTimer.BlinkCountMax) // options restoration on last blink
            {
                // Stopping first ensures no later tick toggles the colour after it has been
                // restored.
                blinkTimer.Stop();
                // Return to zero state or your own color. Whichever you set.
                blinkTimer.Control.ForeColor = blinkTimer.OwnColor;
                running.Remove(blinkTimer.Control);
                blinkTimer.Dispose();
            }
            else // blink..
                blinkTimer.Control.ForeColor = blinkTimer.Control.ForeColor == blinkTimer.BlinkColor ? blinkTimer.OwnColor : blinkTimer.BlinkColor;
        }

        /// <summary>
        /// the control which is blinking
        /// </summary>
        public Control Control
        {
            get { return control; }
        }

        /// <summary>
        /// the controls original color
        /// </summary>
        public Color OwnColor
        {
            get { return ownColor; }
        }

        /// <summary>
        /// the blink color
        /// </summary>
        public Color BlinkColor
        {
            get { return blinkColor; }
        }

        /// <summary>
        /// can make properties change at each blink
        /// </summary>
        public int BlinkCount
        {
            get { return blinkCount; }
            set { this.blinkCount = value; }
        }

        /// <summary>
        /// the maximum blink changes
        /// </summary>
        public int BlinkCountMax
        {
            get { return blinkCountMax; }
        }

        
    }
}
