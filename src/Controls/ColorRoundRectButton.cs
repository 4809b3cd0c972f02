/*
 * Builds a filled rounded-rectangle button on top of RoundRectControl, which does the drawing.
 * Each constructor picks fill colors and hands them to Initialize. Initialize attaches the control
 * to its parent, sizes it, sets the text and fill colors for every state, and raises it above its
 * siblings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    public class ColorRoundRectButton : RoundRectControl
    {
        /// <summary>
        /// Uses default enabled and disabled fill colors. The other overloads let the caller choose
        /// one or both of them.
        /// </summary>
        public ColorRoundRectButton(int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Color ColorEnabled = Color.FromArgb(96, 149, 201);
            Color ColorDisabled = Color.FromArgb(224, 224, 224);

            Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }

        public ColorRoundRectButton(Color ColorEnabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Color ColorDisabled = Color.FromArgb(224, 224, 224);
            Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }
        
        public ColorRoundRectButton(Color ColorEnabled, Color ColorDisabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }
        
        private void Initialize (Color ColorEnabled, Color ColorDisabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            // Parent is set before Bounds and BringToFront. This way x and y are read in the
            // parent's coordinates, and the z-order change happens among the parent's controls.
            Parent = myParent;
            Bounds = new System.Drawing.Rectangle(x, y, width, height);

            ForeColorEnabled = ColorEnabled;
            txtColorEnabled = Color.White;
            
            ForeColorDisabled = ColorDisabled;
            txtColorDisabled = Color.DarkGray;

            // The pressed fill is fixed at LightBlue whatever enabled color was passed in. It
            // shows between mouse down and mouse up.
            ForeColorPressed = Color.LightBlue;

            // ForeColor is the text brush in RoundRectControl.OnPaint. The ForeColor* fields are
            // fill colors.
            ForeColor = txtColorEnabled;

            Text = LabelText;
            Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);              
            BringToFront();
        }

    }
}
