// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit, not served here): a header
// group is a header bar (image, heading, description, buttons on the right) over a panel that hosts
// child controls. A header button opens its context menu when clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class HeaderGroupValues
    {
        private readonly Action _changed;
        private string _heading, _description;
        private Image _image;

        public HeaderGroupValues(Action changed) { _changed = changed; }

        public string Heading { get => _heading; set { _heading = value; _changed(); } }
        public string Description { get => _description; set { _description = value; _changed(); } }
        public Image Image { get => _image; set { _image = value; _changed(); } }
    }

    public class ButtonSpecHeaderGroup : Component
    {
        private ButtonEnabled _enabled = ButtonEnabled.Container;
        private Image _image;
        internal Action Changed;

        /// <summary>
        /// Edge is only stored, so every button is placed leftward from the right edge in list
        /// order, unlike Krypton, which puts Near-aligned buttons at the left end of the header.
        /// </summary>
        public PaletteRelativeEdgeAlign Edge { get; set; }
        public Image Image { get => _image; set { _image = value; Changed?.Invoke(); } }
        public KryptonContextMenu KryptonContextMenu { get; set; }
        public string ToolTipBody { get; set; }
        public string UniqueName { get; set; }
        public ButtonEnabled Enabled { get => _enabled; set { _enabled = value; Changed?.Invoke(); } }
    }

    public class KryptonHeaderGroup : Control, ISupportInitialize
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipShown;
        private int _headerHeight = 30;

        public KryptonHeaderGroup()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            ValuesPrimary = new HeaderGroupValues(Invalidate);
            Panel = new KryptonGroupPanel();
            Controls.Add(Panel);
        }

        public bool AllowButtonSpecToolTips { get; set; }
        public List<ButtonSpecHeaderGroup> ButtonSpecs { get; } = new List<ButtonSpecHeaderGroup>();
        /// <summary>
        /// The flag is only stored, and no secondary header is ever drawn, unlike Krypton, where
        /// the secondary header is shown below the panel while this flag is true, its default.
        /// </summary>
        public bool HeaderVisibleSecondary { get; set; }
        public PaletteMode PaletteMode { get; set; }
        public KryptonGroupPanel Panel { get; }
        public PaletteHeaderGroup StateNormal { get; } = new PaletteHeaderGroup();
        public HeaderGroupValues ValuesPrimary { get; }

        public void BeginInit() { }

        /// <summary>Applies what the designer set: header height from the heading font, panel colour, button repaint.</summary>
        public void EndInit()
        {
            var headingFont = StateNormal.HeaderPrimary.Content.ShortText.Font ?? Font;
            _headerHeight = Math.Max(30, headingFont.Height + 10);
            if (!StateNormal.Back.Color1.IsEmpty)
                Panel.BackColor = StateNormal.Back.Color1;
            foreach (var spec in ButtonSpecs)
                spec.Changed = Invalidate;
            PlacePanel();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlacePanel();
        }

        private void PlacePanel() => Panel.SetBounds(0, _headerHeight, Width, Math.Max(0, Height - _headerHeight));

        private Rectangle ButtonBounds(int index)
        {
            int h = _headerHeight;
            return new Rectangle(Width - (index + 1) * h, 0, h, h);
        }

        private ButtonSpecHeaderGroup ButtonAt(Point p, out Rectangle bounds)
        {
            for (int i = 0; i < ButtonSpecs.Count; i++)
            {
                bounds = ButtonBounds(i);
                if (bounds.Contains(p))
                    return ButtonSpecs[i];
            }
            bounds = Rectangle.Empty;
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int h = _headerHeight;
            var header = StateNormal.HeaderPrimary;
            var back = header.Back.Color1.IsEmpty ? PaletteModeColors.HeaderBack(PaletteMode) : header.Back.Color1;
            header.Back.Fill(g, new Rectangle(0, 0, Width, h), back);
            int x = 4;
            if (ValuesPrimary.Image != null)
            {
                g.DrawImage(ValuesPrimary.Image, x, 3, h - 6, h - 6);
                x += h - 2;
            }
            int right = Width - ButtonSpecs.Count * h;
            x = DrawText(g, ValuesPrimary.Heading, header.Content.ShortText, x, right, h) + 12;
            DrawText(g, ValuesPrimary.Description, header.Content.LongText, x, right, h);
            for (int i = 0; i < ButtonSpecs.Count; i++)
            {
                var bounds = ButtonBounds(i);
                using (var frame = new Pen(Color.FromArgb(90, PaletteModeColors.HeaderText(PaletteMode))))
                    g.DrawRectangle(frame, Rectangle.Inflate(bounds, -3, -3));
                if (ButtonSpecs[i].Image != null)
                    g.DrawImage(ButtonSpecs[i].Image, Rectangle.Inflate(bounds, -4, -4));
                if (ButtonSpecs[i].Enabled == ButtonEnabled.False)
                    using (var veil = new SolidBrush(Color.FromArgb(160, back)))
                        g.FillRectangle(veil, bounds);
            }
        }

        /// <summary>Draws one header text vertically centred and returns where it ends.</summary>
        private int DrawText(Graphics g, string text, PaletteContentText style, int x, int right, int height)
        {
            if (string.IsNullOrEmpty(text) || x >= right)
                return x;
            var font = style.Font ?? Font;
            var color = style.Color1.IsEmpty ? PaletteModeColors.HeaderText(PaletteMode) : style.Color1;
            const TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            TextRenderer.DrawText(g, text, font, new Rectangle(x, 0, right - x, height), color, flags);
            return x + TextRenderer.MeasureText(g, text, font, Size.Empty, flags).Width;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var spec = ButtonAt(e.Location, out var bounds);
            if (spec != null && spec.Enabled != ButtonEnabled.False)
                spec.KryptonContextMenu?.Show(this, new Point(bounds.Left, bounds.Bottom));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!AllowButtonSpecToolTips)
                return;
            var tip = ButtonAt(e.Location, out _)?.ToolTipBody;
            if (tip != _toolTipShown)
            {
                _toolTip.SetToolTip(this, tip);
                _toolTipShown = tip;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
