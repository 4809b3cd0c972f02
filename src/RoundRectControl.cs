/*
 * Control base that paints a rounded rectangle and a one-line label. Mouse down and mouse up set
 * the pressed flag and force a repaint. OnPaint picks a fill or an outline from the enabled,
 * pressed and FilledRect flags, then draws Text in ForeColor. Subclasses set the public color and
 * flag fields before the first paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
   public class RoundRectControl : Control
   {
      public RoundRectControl()
      {
      }

      // Radius of rounded corners
      public const float CornerRadius = 6.0f;

      /// <summary>
      /// enabled starts true, matching a new control's Enabled. OnEnabledChanged flips it on each
      /// change instead of reading Enabled.
      /// </summary>
      public bool pressed = false, enabled = true;
      public Color txtColorEnabled, txtColorPressed, txtColorDisabled;

      public bool FilledRect = true, HCenterText = true;
      /// <summary>
      /// These are fill and outline colors. The label is drawn with the ForeColor property, which
      /// OnEnabledChanged sets from the txtColor fields.
      /// </summary>
      public Color ForeColorDisabled, ForeColorPressed, ForeColorEnabled;
      /// <summary>
      /// Any mouse button sets pressed. Invalidate then repaints with the pressed fill.
      /// </summary>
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

      protected override void OnPaint(PaintEventArgs e)
      {
         e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

         if (enabled == false)
         {
            using (SolidBrush brush = new SolidBrush(ForeColorDisabled)) e.Graphics.FillRoundedRectangle(brush, 0, 0, ClientSize.Width, ClientSize.Height, CornerRadius);         
         }
         else
         {
            // Order of checks: disabled fills with ForeColorDisabled, then pressed fills with
            // ForeColorPressed, then FilledRect fills with ForeColorEnabled. Otherwise an outline
            // is drawn in ForeColorDisabled, one pixel smaller so the right and bottom edges stay
            // inside the client area.
            if (pressed == true)
               using (SolidBrush brush = new SolidBrush(ForeColorPressed)) e.Graphics.FillRoundedRectangle(brush, 0, 0, ClientSize.Width, ClientSize.Height, CornerRadius);         
            else if (FilledRect == true)
               using (SolidBrush brush = new SolidBrush(ForeColorEnabled)) e.Graphics.FillRoundedRectangle(brush, 0, 0, ClientSize.Width, ClientSize.Height, CornerRadius);         
            else
               using (Pen pen = new Pen(ForeColorDisabled)) e.Graphics.DrawRoundedRectangle(pen, 0, 0, ClientSize.Width-1, ClientSize.Height-1, CornerRadius);         
         }

         SizeF labelSize;
         if (Text.Length > 0)
         {
            labelSize = e.Graphics.MeasureString(Text, Font);
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            float xPos = 0.0f;
            // Centering example: a 100-pixel-wide control with a 40-pixel label gives xPos = 30.
            // The label is always centered vertically.
            if (HCenterText == true)
               xPos = (ClientSize.Width - labelSize.Width)/2.0f;
            else
             	xPos = 10.0f;
     
            using (SolidBrush brush = new SolidBrush(ForeColor)) e.Graphics.DrawString(Text, Font, brush, xPos, (ClientSize.Height - labelSize.Height)/2.0f);
         }
               
         base.OnPaint(e);
      }

      protected override void OnEnabledChanged(EventArgs e)
      {
         // The flag and the text color are updated before Invalidate, so the repaint uses the new
         // state.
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
