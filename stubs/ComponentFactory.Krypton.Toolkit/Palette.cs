// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit, not served here): the palette
// enums and the colour, font and border settings the designers set, read by the stand-in controls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { ProfessionalSystem, Office2010Black }

    public enum PaletteColorStyle { Inherit, Solid, QuarterPhase }

    public enum InheritBool { Inherit, True, False }

    public enum PaletteRelativeEdgeAlign { Inherit, Near, Far }

    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }

    [Flags]
    public enum PaletteDrawBorders { None = 0, Top = 1, Bottom = 2, Left = 4, Right = 8 }

    public enum ButtonEnabled { Container, True, False }

    /// <summary>Header colours of the palette modes the designers pick.</summary>
    public static class PaletteModeColors
    {
        public static Color HeaderBack(PaletteMode mode) =>
            mode == PaletteMode.Office2010Black ? Color.FromArgb(64, 64, 64) : SystemColors.Control;

        public static Color HeaderText(PaletteMode mode) =>
            mode == PaletteMode.Office2010Black ? Color.White : SystemColors.ControlText;
    }

    public class PaletteBack
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public PaletteColorStyle ColorStyle { get; set; }
        public InheritBool Draw { get; set; }

        /// <summary>Fills the area with the colours set (a top-down blend when they differ), else with the fallback.</summary>
        public void Fill(Graphics g, Rectangle area, Color fallback)
        {
            if (Draw == InheritBool.False || area.Width <= 0 || area.Height <= 0)
                return;
            var c1 = Color1.IsEmpty ? fallback : Color1;
            var c2 = Color2.IsEmpty ? c1 : Color2;
            using (Brush brush = ColorStyle == PaletteColorStyle.Solid || c1 == c2
                       ? new SolidBrush(c1)
                       : (Brush)new LinearGradientBrush(area, c1, c2, 90f))
                g.FillRectangle(brush, area);
        }
    }

    public class PaletteBorder
    {
        public PaletteDrawBorders DrawBorders { get; set; }
    }

    public class PaletteContentText
    {
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Font Font { get; set; }
        public PaletteRelativeAlign TextH { get; set; }
    }

    /// <summary>ShortText styles the heading (a label's Text), LongText the description (a label's ExtraText).</summary>
    public class PaletteContent
    {
        public PaletteContentText LongText { get; } = new PaletteContentText();
        public PaletteContentText ShortText { get; } = new PaletteContentText();
    }

    public class PaletteHeader
    {
        public PaletteBack Back { get; } = new PaletteBack();
        public PaletteBorder Border { get; } = new PaletteBorder();
        public PaletteContent Content { get; } = new PaletteContent();
    }

    public class PaletteHeaderGroup
    {
        public PaletteBack Back { get; } = new PaletteBack();
        public PaletteBorder Border { get; } = new PaletteBorder();
        public PaletteHeader HeaderPrimary { get; } = new PaletteHeader();
    }
}
