// Stand-in for the canvas library SysaLix.EasyCanvas (no registry serves it): the built-in "PanTool"
// and the base for creation tools (drag on the canvas, then ObjectCreated).
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaLix.EasyCanvas.Brushes;
using SysaLix.EasyCanvas.Utilities;

namespace SysaLix.EasyCanvas.Objects.Tools
{
    /// <summary>Drags the view with any mouse button.</summary>
    public class PanTool : ToolBase
    {
        private Point? _last;

        public override Cursor Cursor => Cursors.Hand;

        protected internal override void OnMouseDown(CanvasMouseEventArgs e) => _last = e.Location;

        protected internal override void OnMouseMove(CanvasMouseEventArgs e)
        {
            if (_last == null) return;
            var offset = Canvas.ViewPort.Offset;
            Canvas.ViewPort.Offset = new PointF(offset.X + e.X - _last.Value.X, offset.Y + e.Y - _last.Value.Y);
            _last = e.Location;
            Canvas.Invalidate();
        }

        protected internal override void OnMouseUp(CanvasMouseEventArgs e) => _last = null;

        protected internal override void OnDeselected() => _last = null;
    }
}

namespace SysaLix.EasyCanvas.CreationTools
{
    /// <summary>
    /// A tool that makes an object from a left-button drag: on release, a drag at least MinDragSize screen
    /// pixels wide and high gives CreateObject the dragged rectangle in image coordinates, and the object
    /// made is raised with ObjectCreated (the tool adds it to no layer).
    /// </summary>
    public abstract class CreationTool : ToolBase
    {
        private PointF? _start;
        private Point _startView;
        private PointF _current;

        public float MinDragSize { get; set; }

        public override Cursor Cursor => Cursors.Cross;

        public event EventHandler<EventArgs<RoiObject>> ObjectCreated;

        protected abstract RoiObject CreateObject(RectangleF dragRect);

        protected internal override void OnMouseDown(CanvasMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            _start = _current = e.RealLocation;
            _startView = e.Location;
        }

        protected internal override void OnMouseMove(CanvasMouseEventArgs e)
        {
            if (_start == null) return;
            _current = e.RealLocation;
            Canvas.Invalidate();
        }

        protected internal override void OnMouseUp(CanvasMouseEventArgs e)
        {
            if (_start == null || e.Button != MouseButtons.Left) return;
            var rect = DragRect(_start.Value, e.RealLocation);
            _start = null;
            Canvas.Invalidate();
            if (Math.Abs(e.X - _startView.X) < MinDragSize || Math.Abs(e.Y - _startView.Y) < MinDragSize) return;
            var obj = CreateObject(rect);
            if (obj != null) ObjectCreated?.Invoke(this, new EventArgs<RoiObject>(obj));
        }

        protected internal override void OnDeselected() => _start = null;

        protected internal override void Paint(PaintArgs e)
        {
            if (_start == null) return;
            var rect = DragRect(_start.Value, _current);
            e.Graphics.FillRectangle(CanvasBrushes.Preview, rect);
            using (var pen = PenHelper.CreatePen(new Style.StrokeStyle { Color = Color.DeepSkyBlue }, e.ViewPort.Scale))
                e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        private static RectangleF DragRect(PointF a, PointF b) =>
            RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
    }
}
