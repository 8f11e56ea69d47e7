/*
 * Plain data for a segment; unlike the key and point data, Start and End raise no change events.
 */
using System.ComponentModel;
using System.Drawing;
using Keyboard.Material.PropertyConverter;

namespace Keyboard.Material.Data
{
    /// <summary>
    /// A segment between two points.
    /// </summary>
    public class LinePointObjectData
    {
        /// <summary>
        /// Edited in a property grid as "X, Y" text, as End is.
        /// </summary>
        [TypeConverter(typeof(PointFConverter))]
        public PointF Start { get; set; }

        [TypeConverter(typeof(PointFConverter))]
        public PointF End { get; set; }
    }
}
