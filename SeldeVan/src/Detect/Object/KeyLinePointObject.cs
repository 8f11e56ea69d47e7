/*
 * Draws a KeyLinePointItem as a canvas line by mapping the line's endpoints straight onto the
 * item's StartPoint and EndPoint locations, so moving the line edits the item itself. A missing
 * point reads as (0,0), but setting an endpoint needs that point to exist. Paint restyles the
 * stroke before each draw.
 */
using SeldeVan.Material;
using SysaLix.EasyCanvas;
using SysaLix.EVSLib.Canvas;
using System;
using System.Drawing;

namespace SeldeVan.Detect.Object
{
    public class KeyLinePointObject : LineObject
    {
        public KeyLinePointItem ObjectData { get; set; }

        public KeyLinePointObject(KeyLinePointItem keyObjectData)
        {
            ObjectData = keyObjectData;
        }

        public override PointF Point1
        {
            get => ObjectData.StartPoint?.Location ?? new PointF();
            set => ObjectData.StartPoint.Location = value;
        }

        public override PointF Point2
        {
            get => ObjectData.EndPoint?.Location ?? new PointF();
            set => ObjectData.EndPoint.Location = value;
        }

        public override void Paint(PaintArgs e)
        {
            Style.Stroke.Color = Color.BlueViolet;
            Style.Stroke.StrokeWidth = 3;
            base.Paint(e);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
