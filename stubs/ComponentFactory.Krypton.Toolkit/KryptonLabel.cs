// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit, not served here): a label
// that draws Values.Text in the ShortText style followed by Values.ExtraText in the LongText style.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class LabelValues
    {
        private readonly Action _changed;
        private string _text, _extraText;

        public LabelValues(Action changed) { _changed = changed; }

        public string Text { get => _text; set { _text = value; _changed(); } }
        public string ExtraText { get => _extraText; set { _extraText = value; _changed(); } }
    }

    public class KryptonLabel : Control
    {
        private const TextFormatFlags Flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;

        public KryptonLabel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Values = new LabelValues(Invalidate);
        }

        public LabelValues Values { get; }
        public PaletteContent StateNormal { get; } = new PaletteContent();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var shortText = StateNormal.ShortText;
            var longText = StateNormal.LongText;
            var shortFont = shortText.Font ?? Font;
            var longFont = longText.Font ?? Font;
            int shortWidth = string.IsNullOrEmpty(Values.Text) ? 0 : TextRenderer.MeasureText(g, Values.Text, shortFont, Size.Empty, Flags).Width + 4;
            int longWidth = string.IsNullOrEmpty(Values.ExtraText) ? 0 : TextRenderer.MeasureText(g, Values.ExtraText, longFont, Size.Empty, Flags).Width;
            int total = shortWidth + longWidth;
            int x = longText.TextH == PaletteRelativeAlign.Center ? (Width - total) / 2
                : longText.TextH == PaletteRelativeAlign.Far ? Width - total
                : 2;
            TextRenderer.DrawText(g, Values.Text, shortFont, new Rectangle(x, 0, Width, Height), shortText.Color1.IsEmpty ? ForeColor : shortText.Color1, Flags);
            TextRenderer.DrawText(g, Values.ExtraText, longFont, new Rectangle(x + shortWidth, 0, Width, Height), longText.Color1.IsEmpty ? ForeColor : longText.Color1, Flags);
        }
    }
}
