/*
 * Draws a rectangle for one key result, with its position and size read and written directly on
 * the KeyResult. Each paint sets the stroke color from the NG flag, brown for NG and white smoke
 * otherwise, and then draws the key's name at Location with the same color and angle.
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
    /// 键盘按键结果映射
    /// </summary>
    public class KeyResultObject : RectObject
    {
        /// <summary>
        /// Default label size is 65, and FontSize can change it later through TextShape.
        /// </summary>
        public const float DefaultFontSize = 65;

        public KeyResultObject(KeyResult keyObjectData)
        {
            ObjectData = keyObjectData;
            Style.Stroke.StrokeWidth = 3;
            Disable = true;

            TextShape = new TextShape();
            TextShape.FontSize = DefaultFontSize;
            TextShape.TextStyle.Stroke.LineStyle = LineStyle.Solid;
            TextShape.ScaleFont = true;
        }

        public KeyResult ObjectData { get; protected set; }

        /// <summary>
        /// 标志
        /// </summary>
        public TextShape TextShape { get; }

        /// <summary>
        /// 文字大小
        /// </summary>
        public float FontSize
        {
            get => TextShape.FontSize;
            set => TextShape.FontSize = value;
        }

        /// <summary>
        /// No separate geometry is stored, so dragging or resizing the shape writes straight into
        /// the KeyResult record.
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
            // The color is set before base.Paint so the frame and the label drawn after it use the
            // same NG-dependent color.
            Style.Stroke.Color = ObjectData.IsNG ? Color.Brown : Color.WhiteSmoke;
            base.Paint(e);

            TextShape.Style.Stroke.Color = Style.Stroke.Color;
            TextShape.Location = Location;
            TextShape.Angle = Angle;
            // The text is refreshed on each paint, so a renamed result shows its new name on the
            // next redraw.
            TextShape.TextContent = ObjectData.Name;
            TextShape.Paint(e);
        }

        public override void Dispose()
        {
            base.Dispose();
            TextShape?.Dispose();
        }
    }
}
