/*
 * Makes a key region from a mouse drag, storing the drag's centre as Location rather than its
 * corner.
 */
using System.Drawing;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.CreationTools;
using SysaLix.EasyCanvas.Objects;

namespace Keyboard.Material.Creator
{
    /// <summary>
    /// Draws a key region: the dragged rectangle.
    /// </summary>
    public class KeyCreator : CreationTool
    {
        /// <summary>
        /// A drag from (0, 0) sized 50 by 20 gives Location (25, 10), Width 50 and Height 20.
        /// </summary>
        protected override RoiObject CreateObject(RectangleF dragRect) => new RectObject
        {
            Location = new PointF(dragRect.X + dragRect.Width / 2f, dragRect.Y + dragRect.Height / 2f),
            Width = dragRect.Width,
            Height = dragRect.Height
        };
    }
}
