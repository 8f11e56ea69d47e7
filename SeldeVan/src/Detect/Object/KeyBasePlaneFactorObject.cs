/*
 * Draws a purple rectangle with a 3-wide stroke and adds an optional text label. The label takes
 * the rectangle's stroke color and angle, and it is drawn above the rectangle only when Text is
 * not empty.
 */
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.Shapes;
using SysaLix.EasyCanvas.Style;
using System.Drawing;

namespace SeldeVan.Detect.Object
{
    public class KeyBasePlaneFactorObject : RectObject
    {
        public const float DefaultFontSize = 40;

        public KeyBasePlaneFactorObject()
        {
            Disable = true;
            Style.Stroke.Color = Color.Purple;
            Style.Stroke.StrokeWidth = 3;

            TextShape = new TextShape();
            TextShape.FontSize = DefaultFontSize;
            TextShape.TextStyle.Stroke.LineStyle = LineStyle.Solid;
            TextShape.ScaleFont = true;
        }

        /// <summary>
        /// 标志
        /// </summary>
        public TextShape TextShape { get; }

        /// <summary>
        /// 标志
        /// </summary>
        public string Text
        {
            get => TextShape.TextContent;
            set => TextShape.TextContent = value;
        }

        /// <summary>
        /// 文字大小
        /// </summary>
        public float FontSize
        {
            get => TextShape.FontSize;
            set => TextShape.FontSize = value;
        }

        public override void Paint(PaintArgs e)
        {
            base.Paint(e);
            // An empty label skips only the text; the rectangle is still painted by base.Paint.
            if (string.IsNullOrEmpty(Text)) return;

            TextShape.Style.Stroke.Color = Style.Stroke.Color;
            // Lifts the label above Location by half the height plus a fixed 260; for example, a
            // Height of 100 places it 310 units above Location.Y.
            TextShape.Location = new PointF(Location.X, Location.Y - Height / 2 - 260);
            TextShape.Angle = Angle;
            TextShape.Paint(e);
        }

        /// <summary>
        /// The label shape is owned by this object, so it is released together with the rectangle.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            TextShape?.Dispose();
        }
    }
}
