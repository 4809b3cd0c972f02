/*
 * Graphics extension methods that fill or outline a rounded rectangle. Each builds a closed path
 * of four corner arcs, draws it, and disposes of the path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PELVEDEX.DataAcquisition.ThirdPartyLogic
{
    /// <summary>
    /// Rectangles whose four corners are quarter circles of the given radius.
    /// </summary>
    public static class GraphicsExtensions
    {
        public static void FillRoundedRectangle(this Graphics g, Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundedRectangle(x, y, width, height, radius))
                g.FillPath(brush, path);
        }

        public static void DrawRoundedRectangle(this Graphics g, Pen pen, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath path = RoundedRectangle(x, y, width, height, radius))
                g.DrawPath(pen, path);
        }

        private static GraphicsPath RoundedRectangle(float x, float y, float width, float height, float radius)
        {
            // Each corner arc sits in a square whose side is twice the radius. With x 0, width 100
            // and radius 5, the top-right square starts at x 90.
            float diameter = radius * 2;
            GraphicsPath path = new GraphicsPath();
            // The arcs run clockwise from the top-left (180 degrees), and the path joins
            // consecutive arcs with straight edges. CloseFigure adds the last, left edge.
            path.AddArc(x, y, diameter, diameter, 180, 90);
            path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
            path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
            path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
