// Stand-in for the canvas library SysaLix.EasyCanvas (no registry serves it): the view port mapping
// screen points to image points, the GDI+ renderer and its small helpers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using SysaLix.EasyCanvas.Style;
using SysaLix.EasyCanvas.ViewPorts;

namespace SysaLix.EasyCanvas.ViewPorts
{
    /// <summary>Maps image points to view points: view = image * Scale + Offset.</summary>
    public abstract class ViewPort
    {
        public float Scale { get; set; } = 1f;
        public PointF Offset { get; set; }
        public SizeF ViewPortSize { get; set; }

        public PointF ToRealPoint(PointF viewPoint) =>
            new PointF((viewPoint.X - Offset.X) / Scale, (viewPoint.Y - Offset.Y) / Scale);

        public PointF ToViewPoint(PointF realPoint) =>
            new PointF(realPoint.X * Scale + Offset.X, realPoint.Y * Scale + Offset.Y);

        public RectangleF ToViewRect(RectangleF realRect) =>
            new RectangleF(ToViewPoint(realRect.Location), new SizeF(realRect.Width * Scale, realRect.Height * Scale));

        public RectangleF ToRealRect(RectangleF viewRect) =>
            new RectangleF(ToRealPoint(viewRect.Location), new SizeF(viewRect.Width / Scale, viewRect.Height / Scale));

        /// <summary>Changes the scale keeping the image point under viewPoint in place.</summary>
        public void ZoomAt(float scale, PointF viewPoint)
        {
            var real = ToRealPoint(viewPoint);
            Scale = scale;
            Offset = new PointF(viewPoint.X - real.X * scale, viewPoint.Y - real.Y * scale);
        }

        /// <summary>Scales and centres so the whole content rectangle fits the view port.</summary>
        public void FitContentView(RectangleF content)
        {
            if (content.Width <= 0 || content.Height <= 0 || ViewPortSize.Width <= 0 || ViewPortSize.Height <= 0)
                return;
            Scale = Math.Min(ViewPortSize.Width / content.Width, ViewPortSize.Height / content.Height);
            Offset = new PointF((ViewPortSize.Width - content.Width * Scale) / 2f - content.X * Scale,
                (ViewPortSize.Height - content.Height * Scale) / 2f - content.Y * Scale);
        }
    }

    /// <summary>A view port over a screen area (a control's client area or an image to render).</summary>
    public class ScreenViewPort : ViewPort
    {
    }
}

namespace SysaLix.EasyCanvas.Render.Renderers
{
    public class CanvasRenderer
    {
        /// <summary>Draws the background, the visible part of the image, the visible layers and the tool.</summary>
        public void Render(Graphics g, ViewPort viewPort, Rectangle area, Bitmap image, Color backColor,
            IEnumerable<CanvasLayer> layers, ToolBase tool)
        {
            g.Clear(backColor);
            if (image != null)
            {
                var source = RectangleF.Intersect(viewPort.ToRealRect(area), new RectangleF(PointF.Empty, image.Size));
                if (!source.IsEmpty)
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(image, viewPort.ToViewRect(source), source, GraphicsUnit.Pixel);
                }
            }

            var state = g.Save();
            g.Transform = new Matrix(viewPort.Scale, 0, 0, viewPort.Scale, viewPort.Offset.X, viewPort.Offset.Y);
            var args = new PaintArgs(g, viewPort);
            foreach (var layer in layers)
            {
                if (!layer.Visible) continue;
                foreach (var obj in layer.Objects) obj.Paint(args);
            }

            tool?.Paint(args);
            g.Restore(state);
        }
    }
}

namespace SysaLix.EasyCanvas.RenderControls
{
    public static class RenderControlHelper
    {
        /// <summary>Makes the host control double-buffered, redrawn on resize and able to take focus (for keys
        /// and the wheel).</summary>
        public static void PrepareForCanvas(Control control)
        {
            var setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
            setStyle?.Invoke(control, new object[]
            {
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.Selectable, true
            });
        }
    }
}

namespace SysaLix.EasyCanvas.Geometries
{
    public static class ShapeGeometry
    {
        public static float Distance(PointF a, PointF b) =>
            (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        /// <summary>Whether point lies in the rectangle (centre, size, angle in degrees) grown by tolerance.</summary>
        public static bool InRotatedRect(PointF point, PointF center, float width, float height, float angle,
            float tolerance)
        {
            var local = Rotate(new PointF(point.X - center.X, point.Y - center.Y), -angle);
            return Math.Abs(local.X) <= Math.Abs(width) / 2f + tolerance &&
                   Math.Abs(local.Y) <= Math.Abs(height) / 2f + tolerance;
        }

        public static RectangleF RotatedBounds(PointF center, float width, float height, float angle)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var corner in new[]
                     {
                         new PointF(-width / 2, -height / 2), new PointF(width / 2, -height / 2),
                         new PointF(width / 2, height / 2), new PointF(-width / 2, height / 2)
                     })
            {
                var p = Rotate(corner, angle);
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
            }

            return RectangleF.FromLTRB(center.X + minX, center.Y + minY, center.X + maxX, center.Y + maxY);
        }

        private static PointF Rotate(PointF p, float degrees)
        {
            var rad = degrees * Math.PI / 180;
            var cos = Math.Cos(rad);
            var sin = Math.Sin(rad);
            return new PointF((float)(p.X * cos - p.Y * sin), (float)(p.X * sin + p.Y * cos));
        }
    }
}

namespace SysaLix.EasyCanvas.Utilities
{
    public static class PenHelper
    {
        /// <summary>A pen for drawing in image coordinates whose width stays StrokeWidth screen pixels.</summary>
        public static Pen CreatePen(StrokeStyle stroke, float scale)
        {
            var pen = new Pen(stroke.Color, stroke.StrokeWidth / scale);
            switch (stroke.LineStyle)
            {
                case LineStyle.Dot:
                    pen.DashStyle = DashStyle.Dot;
                    break;
                case LineStyle.DashDotDot:
                    pen.DashStyle = DashStyle.DashDotDot;
                    break;
            }

            return pen;
        }
    }
}

namespace SysaLix.EasyCanvas.Brushes
{
    /// <summary>The fills the canvas uses for selection handles and a creation tool's drag preview.</summary>
    public static class CanvasBrushes
    {
        public static readonly Brush Handle = new SolidBrush(Color.Yellow);
        public static readonly Brush Preview = new SolidBrush(Color.FromArgb(60, Color.DeepSkyBlue));
    }
}
