/*
 * Draws a key region as a rectangle with the key's name at its centre. Location, Width and Height
 * read and write straight through to the KeyObjectData, so a canvas edit changes the data and
 * fires its events, and the next paint shows any data edit.
 */
using System.Drawing;
using Keyboard.Material.Data;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.Objects;
using SysaLix.EasyCanvas.Shapes;

namespace Keyboard.Material.Object
{
    /// <summary>
    /// A key region on the canvas, named in its middle; its position and size are those of
    /// ObjectData, so moving it moves the key.
    /// </summary>
    public class KeyObject : RectObject
    {
        public const float DefaultFontSize = 40;

        private readonly TextShape _textShape = new TextShape { FontSize = DefaultFontSize, ScaleFont = true };

        public KeyObject(KeyObjectData objectData)
        {
            // Tag holds the same data, so code that has only the canvas object can reach the key.
            ObjectData = objectData;
            Tag = objectData;
        }

        public KeyObjectData ObjectData { get; }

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
            // The rectangle paints first so the name lands on top; the text then copies the stroke
            // colour, centre and angle on each paint, so it follows a recoloured, moved or rotated
            // key.
            base.Paint(e);
            _textShape.Style.Stroke.Color = Style.Stroke.Color;
            _textShape.Location = Location;
            _textShape.Angle = Angle;
            _textShape.TextContent = ObjectData.Name;
            _textShape.Paint(e);
        }

        /// <summary>
        /// The text shape belongs to this object and is released with it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _textShape.Dispose();
        }
    }
}
