/*
 * Enumerates named measurement positions, each with a Description label; all values are set
 * explicitly, so reordering members leaves stored numbers unchanged.
 */
#region using

using System.ComponentModel;

#endregion

#pragma warning disable 1591

namespace Keyboard.Material.Component
{
    /// <summary>
    /// Description texts are user-facing labels; Other is set apart at 99 so new positions can take
    /// 6 upward.
    /// </summary>
    public enum PointLocation
    {
        /// <summary>
        /// Values 0 to 5 are contiguous, and 6 to 11 are unused before the key-relative positions
        /// begin at 12.
        /// </summary>
        [Description("左上")] Point_LT = 0,
        [Description("右上")] Point_RT = 1,
        [Description("左下")] Point_LB = 2,
        [Description("右下")] Point_RB = 3,
        [Description("中上")] Point_MT = 4,
        [Description("中下")] Point_MB = 5,
        [Description("按键左上角")] KeyTopLeft = 12,
        [Description("按键右上角")] KeyTopRight = 13,
        [Description("按键左下角")] KeyDownLeft = 14,
        [Description("按键右下角")] KeyDownRight = 15,
        [Description("按键上边")] KeyUp = 16,
        [Description("按键下边")] KeyDown = 17,
        [Description("按键中心")] KeyCenter = 18,
        [Description("基准点")] KeyBase = 19,
        [Description("自定义")] KeyCustom = 20,
        [Description("其他")] Other = 99,
    }
}
