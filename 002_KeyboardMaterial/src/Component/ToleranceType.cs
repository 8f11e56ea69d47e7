using System.ComponentModel;

namespace Keyboard.Material.Component
{
    public enum ToleranceType
    {
        /// <summary>
        /// Only Point has an explicit value; the rest number upward in declaration order, so
        /// reordering changes stored values.
        /// </summary>
        [Description("测量点")] Point = 0,

        [Description("左上-右上")] Slant_LT_RT,

        [Description("左下-右下")] Slant_LB_RB,
        [Description("左上-左下")] Slant_LT_LB,
        [Description("右上-右下")] Slant_RT_RB,

        [Description("左上-右下")] Slant_LT_RB,

        [Description("右上-左下")] Slant_RT_LB,

        [Description("左上-中上")] Slant_LT_MT,

        [Description("右上-中上")] Slant_RT_MT,

        [Description("左下-中下")] Slant_LB_MB,

        [Description("右下-中下")] Slant_RB_MB,
        /// <summary>
        /// The alignment kinds compare neighbouring parts rather than two points of one part.
        /// </summary>
        [Description("上侧相邻差")] Alignment_Top,
        [Description("下侧相邻差")] Alignment_Bottom,
    }
}
