/*
 * Draws a line between the start and end points of a KeyAdjacentPointResult and labels it with the
 * result's value. The line and label are brown when the result is NG and lime green otherwise. On
 * each paint the label is placed at the line's midpoint and rotated to the line's angle, with both
 * worked out from the current endpoints. A PropertyChanged event and its raiser are also provided.
 */
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Shapes;
using SysaLix.EasyCanvas.Style;
using SysaLix.EVSLib.Canvas;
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
    public class KeyLineResultObject : LineObject, INotifyPropertyChanged
    {
        public const float DefaultFontSize = 15;

        /// <summary>
        /// 对象数据
        /// </summary>
        public KeyAdjacentPointResult ObjectData { get; protected set; }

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
        /// 键盘按键
        /// </summary>
        public KeyLineResultObject(KeyAdjacentPointResult keyObjectData)
        {
            // keyObjectData must be non-null, because its Start and End are read here and Paint
            // reads IsNG and Value from it later.
            ObjectData = keyObjectData;
            Style.Stroke.StrokeWidth = 3;
            Disable = true;

            // The endpoints are taken from the result once, here; Paint reads Point1 and Point2,
            // not the result's points.
            Point1 = keyObjectData.Start;
            Point2 = keyObjectData.End;

            TextShape = new TextShape();
            TextShape.FontSize = DefaultFontSize;
            TextShape.TextStyle.Stroke.LineStyle = LineStyle.DashDotDot;
            TextShape.ScaleFont = true;
        }

        public override void Paint(PaintArgs e)
        {
            // The color is chosen on every paint, so a change to IsNG shows up on the next redraw.
            Style.Stroke.Color = ObjectData.IsNG ? Color.Brown : Color.LimeGreen;
            base.Paint(e);

            TextShape.Style.Stroke.Color = Style.Stroke.Color;
            // The midpoint and angle come from the current Point1 and Point2, so the label follows
            // the line if its endpoints are moved.
            TextShape.Location = GeometryHelper.GetCenter(Point1, Point2);
            TextShape.Angle = GeometryHelper.GetAngle(Point1, Point2);
            // Only the value is shown, rounded to four decimals; for example, 0.03456 becomes
            // "0.0346".
            TextShape.TextContent = $"{ObjectData.Value:f4}";
            TextShape.Paint(e);
        }

        public override void Dispose()
        {
            base.Dispose();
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
