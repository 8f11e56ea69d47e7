using System.Drawing;
using SysaLix.EasyCanvas;
using SysaLix.EasyCanvas.CreationTools;
using SysaLix.EasyCanvas.Objects;

namespace Keyboard.Material.Creator
{
    /// <summary>
    /// Places a measuring point where the mouse is clicked (the middle of a drag).
    /// </summary>
    public class KeyPointCreator : CreationTool
    {
        protected override RoiObject CreateObject(RectangleF dragRect) => new PointObject
        {
            Location = new PointF(dragRect.X + dragRect.Width / 2f, dragRect.Y + dragRect.Height / 2f)
        };
    }
}
