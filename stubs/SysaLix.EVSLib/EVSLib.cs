// Stand-in for the canvas library SysaLix.EVSLib (no registry serves it): the line object drawn on a
// SysaLix.EasyCanvas canvas and the small drawing helpers the project calls.
using System;
using System.Drawing;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Utilities;
using SysaLix.EVSLib.Utilities;

namespace SysaLix.EVSLib
{
    public static class GdiDrawingHelper
    {
        public static PointF GetCenterF(RectangleF rect) =>
            new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
    }
}

namespace SysaLix.EVSLib.Utilities
{
    public static class SegmentMath
    {
        /// <summary>Distance from point p to the segment a-b.</summary>
        public static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X, dy = b.Y - a.Y;
            var lengthSquared = dx * dx + dy * dy;
            var t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared));
            float x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return (float)Math.Sqrt(x * x + y * y);
        }
    }
}

namespace SysaLix.EVSLib.Canvas
{
    /// <summary>A segment from Point1 to Point2 (image coordinates); moving it moves both ends.</summary>
    public class LineObject : RoiObject
    {
        private PointF _point1;
        private PointF _point2;

        public virtual PointF Point1
        {
            get => _point1;
            set => _point1 = value;
        }

        public virtual PointF Point2
        {
            get => _point2;
            set => _point2 = value;
        }

        public override PointF Location
        {
            get => GeometryHelper.GetCenter(Point1, Point2);
            set
            {
                var center = Location;
                float dx = value.X - center.X, dy = value.Y - center.Y;
                var p1 = Point1;
                var p2 = Point2;
                Point1 = new PointF(p1.X + dx, p1.Y + dy);
                Point2 = new PointF(p2.X + dx, p2.Y + dy);
            }
        }

        public override RectangleF GetBounds() => RectangleF.FromLTRB(Math.Min(Point1.X, Point2.X),
            Math.Min(Point1.Y, Point2.Y), Math.Max(Point1.X, Point2.X), Math.Max(Point1.Y, Point2.Y));

        protected override bool Contains(PointF point, float tolerance) =>
            SegmentMath.DistanceToSegment(point, Point1, Point2) <= tolerance;

        public override void Paint(PaintArgs e)
        {
            using (var pen = PenHelper.CreatePen(Style.Stroke, e.ViewPort.Scale))
                e.Graphics.DrawLine(pen, Point1, Point2);
            if (Selected) PaintHandles(e, Point1, Point2);
        }
    }
}
