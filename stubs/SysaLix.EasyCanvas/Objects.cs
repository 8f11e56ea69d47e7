// Stand-in for the canvas library SysaLix.EasyCanvas (no registry serves it): the canvas objects
// (rectangles, points), the text shape and the stroke styles, drawn with GDI+ in image coordinates.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaLix.EasyCanvas.Brushes;
using SysaLix.EasyCanvas.Geometries;
using SysaLix.EasyCanvas.Primitives;
using SysaLix.EasyCanvas.Style;
using SysaLix.EasyCanvas.Utilities;

namespace SysaLix.EasyCanvas.Style
{
    public enum LineStyle
    {
        Solid,
        Dot,
        DashDotDot
    }

    public class StrokeStyle
    {
        public Color Color { get; set; } = Color.White;

        /// <summary>Width in screen pixels, whatever the zoom.</summary>
        public float StrokeWidth { get; set; } = 1f;

        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
    }

    public class ShapeStyle
    {
        public StrokeStyle Stroke { get; } = new StrokeStyle();
    }
}

namespace SysaLix.EasyCanvas.Primitives
{
    public abstract class ShapeBase : IDisposable
    {
        /// <summary>Centre of the shape in image coordinates.</summary>
        public PointF Location { get; set; }

        /// <summary>Rotation in degrees about Location.</summary>
        public float Angle { get; set; }

        public ShapeStyle Style { get; } = new ShapeStyle();

        public abstract void Paint(PaintArgs e);

        public virtual void Dispose() { }
    }
}

namespace SysaLix.EasyCanvas.Shapes
{
    /// <summary>Text centred on Location in the stroke colour; FontSize is in image units when ScaleFont is
    /// set (it zooms with the image), else in screen pixels.</summary>
    public class TextShape : ShapeBase
    {
        private Font _font;
        private float _fontPixels;

        public string TextContent { get; set; }
        public float FontSize { get; set; } = 12f;
        public bool ScaleFont { get; set; }
        public ShapeStyle TextStyle { get; } = new ShapeStyle();

        public override void Paint(PaintArgs e)
        {
            if (string.IsNullOrEmpty(TextContent)) return;
            var pixels = Math.Max(0.1f, ScaleFont ? FontSize : FontSize / e.ViewPort.Scale);
            if (_font == null || _fontPixels != pixels)
            {
                _font?.Dispose();
                _font = new Font(FontFamily.GenericSansSerif, pixels, GraphicsUnit.Pixel);
                _fontPixels = pixels;
            }

            var g = e.Graphics;
            var state = g.Save();
            g.TranslateTransform(Location.X, Location.Y);
            g.RotateTransform(Angle);
            using (var brush = new SolidBrush(Style.Stroke.Color))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(TextContent, _font, brush, 0, 0, format);
            g.Restore(state);
        }

        public override void Dispose()
        {
            _font?.Dispose();
            _font = null;
        }
    }
}

namespace SysaLix.EasyCanvas
{
    /// <summary>An object on a canvas layer. Location and sizes are in image coordinates; a Disable object
    /// takes no mouse press (it is neither selected nor moved by the mouse).</summary>
    public abstract class RoiObject : IDisposable
    {
        private const float GrabMargin = 4f;
        private PointF _location;

        public object Tag { get; set; }
        public bool Selected { get; set; }
        public bool Disable { get; set; }
        public bool IsMouseHover { get; internal set; }
        public ShapeStyle Style { get; } = new ShapeStyle();
        public CanvasLayer Layer { get; internal set; }
        public Canvas Canvas => Layer?.Canvas;

        public virtual PointF Location
        {
            get => _location;
            set => _location = value;
        }

        public abstract RectangleF GetBounds();

        /// <summary>Whether the image point lies on the object, widened by tolerance (image units).</summary>
        protected abstract bool Contains(PointF point, float tolerance);

        /// <summary>Tests a view (screen) point against the object through its canvas's view port.</summary>
        public bool IsInRange(Point viewPoint, Method method)
        {
            var viewPort = Canvas?.ViewPort;
            return InRange(viewPort?.ToRealPoint(viewPoint) ?? viewPoint, viewPort?.Scale ?? 1f, method);
        }

        public virtual bool CanHandleMouseDown(CanvasMouseEventArgs e) =>
            !Disable && InRange(e.RealLocation, e.ViewPort.Scale, Method.MouseDown);

        public virtual void Paint(PaintArgs e) { }

        public virtual void Dispose() { }

        /// <summary>Draws small filled squares (screen size) at the given image points.</summary>
        protected void PaintHandles(PaintArgs e, params PointF[] points)
        {
            var half = 3f / e.ViewPort.Scale;
            foreach (var p in points)
                e.Graphics.FillRectangle(CanvasBrushes.Handle, p.X - half, p.Y - half, half * 2, half * 2);
        }

        private bool InRange(PointF point, float scale, Method method)
        {
            var margin = method == Method.MouseDown ? GrabMargin : 0f;
            return Contains(point, (margin + Style.Stroke.StrokeWidth / 2f) / scale);
        }
    }
}

namespace SysaLix.EasyCanvas.Objects
{
    /// <summary>A rectangle given by its centre (Location), Width, Height and Angle in degrees.</summary>
    public class RectObject : RoiObject
    {
        private float _width;
        private float _height;

        public virtual float Width
        {
            get => _width;
            set => _width = value;
        }

        public virtual float Height
        {
            get => _height;
            set => _height = value;
        }

        public float Angle { get; set; }

        public override RectangleF GetBounds() =>
            ShapeGeometry.RotatedBounds(Location, Width, Height, Angle);

        protected override bool Contains(PointF point, float tolerance) =>
            ShapeGeometry.InRotatedRect(point, Location, Width, Height, Angle, tolerance);

        public override void Paint(PaintArgs e)
        {
            var g = e.Graphics;
            var state = g.Save();
            g.TranslateTransform(Location.X, Location.Y);
            g.RotateTransform(Angle);
            using (var pen = PenHelper.CreatePen(Style.Stroke, e.ViewPort.Scale))
                g.DrawRectangle(pen, -Width / 2f, -Height / 2f, Width, Height);
            if (Selected)
                PaintHandles(e, new PointF(-Width / 2f, -Height / 2f), new PointF(Width / 2f, -Height / 2f),
                    new PointF(Width / 2f, Height / 2f), new PointF(-Width / 2f, Height / 2f));
            g.Restore(state);
        }
    }

    /// <summary>A point drawn as a circle of Radius (image units) with a cross.</summary>
    public class PointObject : RoiObject
    {
        private float _radius = 5f;

        public virtual float Radius
        {
            get => _radius;
            set => _radius = value;
        }

        public override RectangleF GetBounds() =>
            new RectangleF(Location.X - Radius, Location.Y - Radius, Radius * 2, Radius * 2);

        protected override bool Contains(PointF point, float tolerance) =>
            ShapeGeometry.Distance(point, Location) <= Radius + tolerance;

        public override void Paint(PaintArgs e)
        {
            var p = Location;
            var r = Radius;
            using (var pen = PenHelper.CreatePen(Style.Stroke, e.ViewPort.Scale))
            {
                e.Graphics.DrawEllipse(pen, p.X - r, p.Y - r, r * 2, r * 2);
                e.Graphics.DrawLine(pen, p.X - r / 2, p.Y, p.X + r / 2, p.Y);
                e.Graphics.DrawLine(pen, p.X, p.Y - r / 2, p.X, p.Y + r / 2);
            }

            if (Selected) PaintHandles(e, new PointF(p.X - r, p.Y - r), new PointF(p.X + r, p.Y + r));
        }
    }
}
