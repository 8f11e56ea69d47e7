/*
 * Draws a key point result on the canvas as a point with a text label above it. The shape keeps no
 * position or size of its own: Location and Radius read and write the wrapped KeyPointResult.
 * Paint therefore always draws the result's current values, and any move or resize made through
 * the shape changes the result itself. The stroke colour is chosen from the result's NG flag on
 * each paint and copied to the label.
 */
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.Shapes;
using SysaLix.EasyCanvas.Style;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using SeldeVan.Annotations;

namespace SeldeVan.Detect.Object
{
    /// <summary>
    /// 键盘按键结果映射
    /// </summary>
    public class KeyPointResultObject : PointObject, INotifyPropertyChanged
    {
        public const float DefaultFontSize = 15;

        /// <summary>
        /// The result passed in must not be null, since Location, Radius and Paint all read from
        /// it.
        /// </summary>
        public KeyPointResultObject(KeyPointResult keyObjectData)
        {
            ObjectData = keyObjectData;
            Style.Stroke.StrokeWidth = 3;
            Disable = true;

            TextShape = new TextShape();
            TextShape.FontSize = DefaultFontSize;
            TextShape.TextStyle.Stroke.LineStyle = LineStyle.Dot;
            TextShape.ScaleFont = true;
        }

        public KeyPointResult ObjectData { get; protected set; }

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
        /// Moving the point writes the new position straight into the result.
        /// </summary>
        public override PointF Location
        {
            get => ObjectData.Location;
            set => ObjectData.Location = value;
        }

        /// <summary>
        /// The radius is stored in the result, so resizing the point changes the KeyPointResult.
        /// </summary>
        public override float Radius
        {
            get => ObjectData.Radius;
            set => ObjectData.Radius = value;
        }

        public override void Paint(PaintArgs e)
        {
            Style.Stroke.Color = ObjectData.IsNG ? Color.Brown : Color.LimeGreen;
            base.Paint(e);

            // The label takes the point's colour, brown for NG and lime green otherwise.
            TextShape.Style.Stroke.Color = Style.Stroke.Color;
            // The label is placed one diameter above the point's centre. For example, a radius of
            // 5 puts it 10 units higher.
            TextShape.Location = new PointF(Location.X, Location.Y - ObjectData.Radius * 2);
            // For example, a name A with a Z value of 0.5 is shown as "A(0.5000)".
            TextShape.TextContent = $"{ObjectData.Name}({ObjectData.ZValue:f4})";
            TextShape.Paint(e);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The label is disposed after the base shape.
            TextShape?.Dispose();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
