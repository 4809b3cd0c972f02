using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
   /// <summary>
   /// Owner-drawn control. The pressed and enabled flags pick the background, and then Text is
   /// drawn over it.
   /// </summary>
   public class RoundRectControl : Control
   {
      public RoundRectControl()
      {
      }

      // Radius of rounded corners
      public const float CornerRadius = 6.0f;

      /// <summary>
      /// enabled is kept apart from Control.Enabled and flipped on each EnabledChanged. It stays in
      /// step only because both start out true.
      /// </summary>
      public bool pressed = false, enabled = true;
      public Color txtColorEnabled, txtColorPressed, txtColorDisabled;

      public bool FilledRect = true, HCenterText = true;
      public Color ForeColorDisabled, ForeColorPressed, ForeColorEnabled;
      protected override void OnMouseDown(MouseEventArgs e)
      {
         pressed = true;
         Invalidate();

         base.OnMouseDown(e);
      }
      protected override void OnMouseUp(MouseEventArgs e)
      {
         pressed = false;
         Invalidate();

         base.OnMouseUp(e);
      }

      /// <summary>
      /// Priority of the background: disabled fill, then pressed fill, then enabled fill, then an
      /// outline. The outline uses ForeColorDisabled and is one pixel smaller, so the right and
      /// bottom edges stay inside the control.
      /// </summary>
      protected override void OnPaint(PaintEventArgs e)
      {
         e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

         if (enabled == false)
         {
            e.Graphics.FillRoundedRectangle(new SolidBrush(ForeColorDisabled), 0, 0, e.ClipRectangle.Width, e.ClipRectangle.Height, CornerRadius);         
         }
         else
         {
            if (pressed == true)
               e.Graphics.FillRoundedRectangle(new SolidBrush(ForeColorPressed), 0, 0, e.ClipRectangle.Width, e.ClipRectangle.Height, CornerRadius);         
            else if (FilledRect == true)
               e.Graphics.FillRoundedRectangle(new SolidBrush(ForeColorEnabled), 0, 0, e.ClipRectangle.Width, e.ClipRectangle.Height, CornerRadius);         
            else
               e.Graphics.DrawRoundedRectangle(new Pen(ForeColorDisabled), 0, 0, e.ClipRectangle.Width-1, e.ClipRectangle.Height-1, CornerRadius);         
         }

         SizeF labelSize;
         if (Text.Length > 0)
         {
            labelSize = e.Graphics.MeasureString(Text, Font);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            float xPos = 0.0f;
            // Centred example: width 100 and text width 60 give x = 20. Uncentred text starts 10
            // pixels in.
            if (HCenterText == true)
               xPos = (ClientSize.Width - labelSize.Width)/2.0f;
            else
             	xPos = 10.0f;
     
            e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), xPos, (ClientSize.Height - labelSize.Height)/2.0f);
         }
               
         base.OnPaint(e);
      }

      protected override void OnEnabledChanged(EventArgs e)
      {
         enabled = !enabled;
         if (enabled == true)
            ForeColor = txtColorEnabled;
         else
            ForeColor = txtColorDisabled;
            
      	Invalidate();
      	
      	base.OnEnabledChanged (e);
      }
   }
}
