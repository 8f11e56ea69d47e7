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
        [Description("左上")] Point_LT = 0,
        [Description("右上")] Point_RT = 1,
        [Description("左下")] Point_LB = 2,
        [Description("右下")] Point_RB = 3,
        [Description("中上")] Point_MT = 4,
        [Description("中下")] Point_MB = 5,
        [Description("其他")] Other = 99,
    }
}
