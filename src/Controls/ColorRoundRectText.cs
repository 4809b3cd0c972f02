/*
 * Builds a rounded-rectangle text box look on RoundRectControl. While enabled it is drawn as an
 * outline with black, left-aligned, regular text. While disabled it is filled, with dark gray,
 * centered text. Initialize holds the setup that all three constructors share. OnPaint chooses the
 * alignment from the enabled flag at each repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic.Controls
{
    public class ColorRoundRectText : RoundRectControl
    {
        public ColorRoundRectText(int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Color ColorEnabled = Color.White;
            Color ColorDisabled = Color.FromArgb(224, 224, 224);

      		Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }

        public ColorRoundRectText(Color ColorEnabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Color ColorDisabled = Color.FromArgb(224, 224, 224);
            Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }
        
        public ColorRoundRectText(Color ColorEnabled, Color ColorDisabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Initialize(ColorEnabled, ColorDisabled, x, y, width, height, LabelText, myParent);
        }
        
        private void Initialize (Color ColorEnabled, Color ColorDisabled, int x, int y, int width, int height, string LabelText, Control myParent)
        {
            Parent = myParent;
            Bounds = new System.Drawing.Rectangle(x, y, width, height);
            // With FilledRect false, the base OnPaint draws an enabled control as an outline in
            // ForeColorDisabled. It fills only when the control is pressed or disabled.
            FilledRect = false;

            ForeColorEnabled = ColorEnabled;
            txtColorEnabled = Color.Black;
            
            ForeColorDisabled = ColorDisabled;
            txtColorDisabled = Color.DarkGray;

            // The pressed fill matches the enabled color, which is white by default. A click then
            // leaves the look much the same.
            ForeColorPressed = ColorEnabled;

            ForeColor = txtColorEnabled;

            Text = LabelText;
           	// The font is picked once here from the enabled flag: regular when enabled, bold
           	// otherwise. A later Enabled change does not swap the font.
           	if (enabled == true)
              Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Regular);              
            else
              Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);              
              
            BringToFront();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
           // Worked out before each paint. Enabled text starts 10 pixels from the left edge, and
           // disabled text is centered.
           HCenterText = !enabled;
      		
      		base.OnPaint (e);
      	}
  
    }
}
