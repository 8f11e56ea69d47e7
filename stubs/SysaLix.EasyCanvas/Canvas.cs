// Stand-in for the canvas library SysaLix.EasyCanvas (no registry serves it): a GDI+ canvas on a
// host control with layers of objects, a view port, tools picked by name and mouse selection/moving.
// Only the types and members the project calls are here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysaLix.EasyCanvas.Objects.Tools;
using SysaLix.EasyCanvas.Render.Renderers;
using SysaLix.EasyCanvas.RenderControls;
using SysaLix.EasyCanvas.ViewPorts;

namespace SysaLix.EasyCanvas
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data) { Data = data; }
        public T Data { get; }
    }

    /// <summary>A collection raising ItemAdded/ItemRemoved (Clear raises ItemRemoved for each item).</summary>
    public class ObservableCollection<T> : Collection<T>
    {
        public event EventHandler<EventArgs<T>> ItemAdded;
        public event EventHandler<EventArgs<T>> ItemRemoved;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            ItemAdded?.Invoke(this, new EventArgs<T>(item));
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            ItemRemoved?.Invoke(this, new EventArgs<T>(old));
            ItemAdded?.Invoke(this, new EventArgs<T>(item));
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            ItemRemoved?.Invoke(this, new EventArgs<T>(item));
        }

        protected override void ClearItems()
        {
            var items = this.ToList();
            base.ClearItems();
            foreach (var item in items) ItemRemoved?.Invoke(this, new EventArgs<T>(item));
        }
    }

    public class CanvasLayer
    {
        public CanvasLayer(string name)
        {
            Name = name;
            Objects.ItemAdded += (s, e) => e.Data.Layer = this;
            Objects.ItemRemoved += (s, e) => { if (e.Data.Layer == this) e.Data.Layer = null; };
        }

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public Canvas Canvas { get; internal set; }
        public ObservableCollection<RoiObject> Objects { get; } = new ObservableCollection<RoiObject>();
    }

    public class CanvasLayerCollection : ObservableCollection<CanvasLayer>
    {
        private CanvasLayer _activeLayer;

        internal CanvasLayerCollection(Canvas canvas)
        {
            ItemAdded += (s, e) => e.Data.Canvas = canvas;
            ItemRemoved += (s, e) => { if (e.Data == _activeLayer) _activeLayer = null; };
        }

        public CanvasLayer this[string name] => this.FirstOrDefault(x => x.Name == name);

        /// <summary>The layer set last, or else the first layer.</summary>
        public CanvasLayer ActiveLayer
        {
            get => _activeLayer ?? this.FirstOrDefault();
            set => _activeLayer = value;
        }
    }

    public class CanvasMouseEventArgs : MouseEventArgs
    {
        public CanvasMouseEventArgs(MouseEventArgs e, ViewPort viewPort)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            ViewPort = viewPort;
            RealLocation = viewPort.ToRealPoint(e.Location);
        }

        public ViewPort ViewPort { get; }

        /// <summary>The mouse position in image coordinates.</summary>
        public PointF RealLocation { get; }
    }

    public class CanvasKeyEventArgs : KeyEventArgs
    {
        public CanvasKeyEventArgs(Keys keyData) : base(keyData) { }
    }

    public class ScaleChangedEventArgs : EventArgs
    {
        public ScaleChangedEventArgs(float oldScale, float newScale)
        {
            OldScale = oldScale;
            NewScale = newScale;
        }

        public float OldScale { get; }
        public float NewScale { get; }
    }

    /// <summary>Graphics already transformed to image coordinates, and the view port used.</summary>
    public class PaintArgs
    {
        public PaintArgs(Graphics graphics, ViewPort viewPort)
        {
            Graphics = graphics;
            ViewPort = viewPort;
        }

        public Graphics Graphics { get; }
        public ViewPort ViewPort { get; }
    }

    /// <summary>View: the point lies on the drawn shape; MouseDown: also within a few pixels' grab margin.</summary>
    public enum Method
    {
        View,
        MouseDown
    }

    /// <summary>CENTER puts the content's centre in the middle of the view; ClientCenter keeps the image
    /// point under the view's centre where it is.</summary>
    public enum PositionType
    {
        CENTER,
        ClientCenter
    }

    public static class ScaleLevel
    {
        public enum Zoom
        {
            In,
            Out
        }

        private static readonly float[] Levels =
        {
            0.01f, 0.02f, 0.03f, 0.05f, 0.07f, 0.1f, 0.13f, 0.15f, 0.2f, 0.25f, 0.33f, 0.5f, 0.67f, 0.75f,
            1f, 1.5f, 2f, 3f, 4f, 6f, 8f, 12f, 16f, 24f, 32f
        };

        public static float GetNextScale(float current, Zoom zoom)
        {
            return zoom == Zoom.In
                ? Levels.Where(x => x > current * 1.001f).DefaultIfEmpty(Levels.Last()).First()
                : Levels.Where(x => x < current * 0.999f).DefaultIfEmpty(Levels.First()).Last();
        }
    }

    public static class GeometryHelper
    {
        public static PointF GetCenter(PointF p1, PointF p2) => new PointF((p1.X + p2.X) / 2f, (p1.Y + p2.Y) / 2f);

        /// <summary>Direction from p1 to p2 in degrees.</summary>
        public static float GetAngle(PointF p1, PointF p2) =>
            (float)(Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180 / Math.PI);
    }

    /// <summary>A canvas tool; tools are picked by Name (the class name unless overridden).</summary>
    public abstract class ToolBase
    {
        public virtual string Name => GetType().Name;
        public Canvas Canvas { get; internal set; }
        public virtual Cursor Cursor => Cursors.Default;

        protected internal virtual void OnMouseDown(CanvasMouseEventArgs e) { }
        protected internal virtual void OnMouseMove(CanvasMouseEventArgs e) { }
        protected internal virtual void OnMouseUp(CanvasMouseEventArgs e) { }
        protected internal virtual void OnDeselected() { }
        protected internal virtual void Paint(PaintArgs e) { }
    }

    public class Canvas : IDisposable
    {
        private readonly List<ToolBase> _tools = new List<ToolBase>();
        private readonly CanvasRenderer _renderer = new CanvasRenderer();
        private Bitmap _initBitmap;
        private Size _initSize;
        private RoiObject _dragObject;
        private PointF _dragLast;

        public Canvas(Control renderControl)
        {
            RenderControl = renderControl;
            BackColor = renderControl.BackColor;
            ViewPort = new ScreenViewPort { ViewPortSize = renderControl.ClientSize };
            Layers = new CanvasLayerCollection(this);
            RenderControlHelper.PrepareForCanvas(renderControl);
            renderControl.Paint += RenderControl_Paint;
            renderControl.Resize += RenderControl_Resize;
            renderControl.MouseDown += RenderControl_MouseDown;
            renderControl.MouseMove += RenderControl_MouseMove;
            renderControl.MouseUp += RenderControl_MouseUp;
            renderControl.MouseLeave += RenderControl_MouseLeave;
            renderControl.KeyDown += RenderControl_KeyDown;
            renderControl.KeyUp += RenderControl_KeyUp;
            AddTool(new PanTool());
        }

        public string Name { get; set; }
        public Control RenderControl { get; }
        public Color BackColor { get; set; }
        public ViewPort ViewPort { get; }
        public CanvasLayerCollection Layers { get; }

        /// <summary>When true, a press on the selected object moves it even while a tool is selected.</summary>
        public bool PassEventToSelectedObjectFirst { get; set; } = true;

        public ToolBase SelectedTool { get; private set; }
        public RoiObject SelectedObject => Objects.FirstOrDefault(x => x.Selected);

        /// <summary>Every object of every layer, bottom layer first.</summary>
        public IEnumerable<RoiObject> Objects => Layers.SelectMany(x => x.Objects);

        public float Scale
        {
            get => ViewPort.Scale;
            set => SetScale(value, PositionType.ClientCenter);
        }

        public event EventHandler<CanvasMouseEventArgs> MouseDown;
        public event EventHandler<CanvasMouseEventArgs> MouseMove;
        public event EventHandler<CanvasMouseEventArgs> MouseUp;
        public event EventHandler<CanvasKeyEventArgs> KeyDown;
        public event EventHandler<CanvasKeyEventArgs> KeyUp;
        public event EventHandler<ScaleChangedEventArgs> ScaleChanged;
        public event EventHandler<EventArgs<RoiObject>> ObjectSelectionChanged;
        public event EventHandler SelectedToolChanged;

        public List<RoiObject> GetAllObjects() => Objects.ToList();

        public void AddTool(ToolBase tool)
        {
            tool.Canvas = this;
            _tools.Add(tool);
        }

        /// <summary>Selects the tool of that name; a null or unknown name leaves no tool selected.</summary>
        public void SelectTool(string name)
        {
            var tool = _tools.FirstOrDefault(x => x.Name == name);
            if (tool == SelectedTool) return;
            SelectedTool?.OnDeselected();
            SelectedTool = tool;
            RenderControl.Cursor = tool?.Cursor ?? Cursors.Default;
            SelectedToolChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public void CancelSelectTool() => SelectTool(null);

        /// <summary>Sets the background image; the canvas draws it but does not own it.</summary>
        public void SetInitBitmap(Bitmap bitmap, Size size)
        {
            _initBitmap = bitmap;
            _initSize = bitmap == null ? Size.Empty : size;
            Invalidate();
        }

        public void Invalidate() => RenderControl.Invalidate();

        /// <summary>Zooms keeping the image point under the given view point in place.</summary>
        public void SetScale(float scale, PointF viewPoint)
        {
            if (scale <= 0) return;
            var old = ViewPort.Scale;
            ViewPort.ZoomAt(scale, viewPoint);
            OnScaleChanged(old);
        }

        public void SetScale(float scale, PositionType position)
        {
            if (scale <= 0) return;
            var size = ViewPort.ViewPortSize;
            var center = new PointF(size.Width / 2f, size.Height / 2f);
            var content = GetContentRect();
            if (position == PositionType.ClientCenter || content.IsEmpty)
            {
                SetScale(scale, center);
                return;
            }

            var old = ViewPort.Scale;
            ViewPort.Scale = scale;
            ViewPort.Offset = new PointF(center.X - (content.X + content.Width / 2f) * scale,
                center.Y - (content.Y + content.Height / 2f) * scale);
            OnScaleChanged(old);
        }

        /// <summary>Fits the content (the image and the objects) into the view.</summary>
        public void FitView()
        {
            var old = ViewPort.Scale;
            ViewPort.ViewPortSize = RenderControl.ClientSize;
            ViewPort.FitContentView(GetContentRect());
            OnScaleChanged(old);
        }

        /// <summary>The image's rectangle joined with every object's bounds, in image coordinates.</summary>
        public RectangleF GetContentRect()
        {
            var rect = _initBitmap != null ? new RectangleF(PointF.Empty, _initSize) : RectangleF.Empty;
            foreach (var bounds in Objects.Select(x => x.GetBounds()))
                rect = rect.IsEmpty ? bounds : RectangleF.Union(rect, bounds);
            return rect;
        }

        /// <summary>Draws the image and the visible layers through the given view port into a new bitmap.</summary>
        public Bitmap RenderToImage(ViewPort viewPort)
        {
            var bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(viewPort.ViewPortSize.Width)),
                Math.Max(1, (int)Math.Ceiling(viewPort.ViewPortSize.Height)));
            using (var g = Graphics.FromImage(bitmap))
                _renderer.Render(g, viewPort, new Rectangle(Point.Empty, bitmap.Size), _initBitmap, BackColor, Layers,
                    null);
            return bitmap;
        }

        public void Dispose()
        {
            RenderControl.Paint -= RenderControl_Paint;
            RenderControl.Resize -= RenderControl_Resize;
            RenderControl.MouseDown -= RenderControl_MouseDown;
            RenderControl.MouseMove -= RenderControl_MouseMove;
            RenderControl.MouseUp -= RenderControl_MouseUp;
            RenderControl.MouseLeave -= RenderControl_MouseLeave;
            RenderControl.KeyDown -= RenderControl_KeyDown;
            RenderControl.KeyUp -= RenderControl_KeyUp;
            foreach (var obj in GetAllObjects()) obj.Dispose();
            _initBitmap = null;
            SelectedTool = null;
            RenderControl.Invalidate();
        }

        private void OnScaleChanged(float oldScale)
        {
            ScaleChanged?.Invoke(this, new ScaleChangedEventArgs(oldScale, ViewPort.Scale));
            Invalidate();
        }

        private void RenderControl_Paint(object sender, PaintEventArgs e)
        {
            _renderer.Render(e.Graphics, ViewPort, RenderControl.ClientRectangle, _initBitmap, BackColor, Layers,
                SelectedTool);
        }

        private void RenderControl_Resize(object sender, EventArgs e)
        {
            ViewPort.ViewPortSize = RenderControl.ClientSize;
            Invalidate();
        }

        private void RenderControl_MouseDown(object sender, MouseEventArgs e)
        {
            RenderControl.Focus();
            var args = new CanvasMouseEventArgs(e, ViewPort);
            var objectFirst = SelectedTool == null ||
                              PassEventToSelectedObjectFirst && SelectedObject?.CanHandleMouseDown(args) == true;
            if (e.Button == MouseButtons.Left && objectFirst)
            {
                _dragObject = SelectAt(args);
                _dragLast = args.RealLocation;
            }

            MouseDown?.Invoke(this, args);
            if (_dragObject == null) SelectedTool?.OnMouseDown(args);
            Invalidate();
        }

        private void RenderControl_MouseMove(object sender, MouseEventArgs e)
        {
            var args = new CanvasMouseEventArgs(e, ViewPort);
            foreach (var obj in Objects) obj.IsMouseHover = obj.IsInRange(e.Location, Method.MouseDown);
            if (_dragObject != null)
            {
                var location = _dragObject.Location;
                _dragObject.Location = new PointF(location.X + args.RealLocation.X - _dragLast.X,
                    location.Y + args.RealLocation.Y - _dragLast.Y);
                _dragLast = args.RealLocation;
                Invalidate();
            }
            else SelectedTool?.OnMouseMove(args);

            MouseMove?.Invoke(this, args);
        }

        private void RenderControl_MouseUp(object sender, MouseEventArgs e)
        {
            var args = new CanvasMouseEventArgs(e, ViewPort);
            if (_dragObject == null) SelectedTool?.OnMouseUp(args);
            _dragObject = null;
            MouseUp?.Invoke(this, args);
            Invalidate();
        }

        private void RenderControl_MouseLeave(object sender, EventArgs e)
        {
            foreach (var obj in Objects) obj.IsMouseHover = false;
        }

        private void RenderControl_KeyDown(object sender, KeyEventArgs e) =>
            KeyDown?.Invoke(this, new CanvasKeyEventArgs(e.KeyData));

        private void RenderControl_KeyUp(object sender, KeyEventArgs e) =>
            KeyUp?.Invoke(this, new CanvasKeyEventArgs(e.KeyData));

        /// <summary>Selects the topmost object under the mouse (or none) and reports each change.</summary>
        private RoiObject SelectAt(CanvasMouseEventArgs args)
        {
            var hit = Layers.Where(x => x.Visible).Reverse()
                .SelectMany(x => x.Objects.Reverse())
                .FirstOrDefault(x => x.CanHandleMouseDown(args));
            foreach (var obj in Objects.Where(x => x.Selected && x != hit).ToList())
            {
                obj.Selected = false;
                ObjectSelectionChanged?.Invoke(this, new EventArgs<RoiObject>(obj));
            }

            if (hit != null && !hit.Selected)
            {
                hit.Selected = true;
                ObjectSelectionChanged?.Invoke(this, new EventArgs<RoiObject>(hit));
            }

            return hit;
        }
    }
}
