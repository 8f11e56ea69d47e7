using System.Drawing;
using Keyboard.Material.Data;
using SysaLix.EasyCanvas.Objects;

namespace Keyboard.Material.Object
{
    /// <summary>
    /// A measuring point on the canvas; its position and radius are those of ObjectData.
    /// </summary>
    public class KeyPointObject : PointObject
    {
        public KeyPointObject(PointObjectData objectData)
        {
            ObjectData = objectData;
            Tag = objectData;
        }

        public PointObjectData ObjectData { get; }

        public override PointF Location
        {
            get => ObjectData.Location;
            set => ObjectData.Location = value;
        }

        public override float Radius
        {
            get => ObjectData.Radius;
            set => ObjectData.Radius = value;
        }
    }
}
