/*
 * Draws a purple rectangle that reads and writes its position and size directly on a
 * KeyBasePlaneResult. Moving or resizing the shape therefore changes the result record itself.
 * Each paint labels the rectangle with the result's Z value and name, drawn at Location in the
 * stroke color.
 */
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.Shapes;
using SysaLix.EasyCanvas.Style;
using System;
using System.Drawing;

namespace SeldeVan.Detect.Object
{
    /// <summary>
    /// 基准面
    /// </summary>
    public class KeyBasePlaneResultObject : RectObject
    {
        /// <summary>
        /// keyObjectData must be non-null, because the Location, Width and Height overrides read
        /// through it from the first use.
        /// </summary>
        public KeyBasePlaneResultObject(KeyBasePlaneResult keyObjectData)
        {
            ObjectData = keyObjectData;
            Disable = true;
            Style.Stroke.StrokeWidth = 3;
            Style.Stroke.Color = Color.Purple;

            TextShape = new TextShape();
            TextShape.FontSize = 50;
            TextShape.TextStyle.Stroke.LineStyle = LineStyle.Solid;
            TextShape.ScaleFont = true;
        }

        public KeyBasePlaneResult ObjectData { get; protected set; }

        /// <summary>
        /// 标志
        /// </summary>
        public TextShape TextShape { get; }

        /// <summary>
        /// No separate geometry is stored; the base class position is taken from and written to
        /// ObjectData.
        /// </summary>
        public override PointF Location
        {
            get => ObjectData.Location;
            set => ObjectData.Location = value;
        }

        public override float Width
        {
            get => ObjectData.Width;
            set => ObjectData.Width = value;
        }

        public override float Height
        {
            get => ObjectData.Height;
            set => ObjectData.Height = value;
        }

        public override void Paint(PaintArgs e)
        {
            base.Paint(e);

            TextShape.Style.Stroke.Color = Style.Stroke.Color;
            TextShape.Location = Location;
            TextShape.Angle = Angle;
            // The label has two lines, the Z value rounded to four decimals and then the name; for
            // example, ZValue 0.12345 with Name "A" gives "0.1235" and "A".
            TextShape.TextContent = $"{ObjectData.ZValue:f4}{Environment.NewLine}{ObjectData.Name}";
            TextShape.Paint(e);
        }

        public override void Dispose()
        {
            base.Dispose();
            TextShape?.Dispose();
        }
    }
}
