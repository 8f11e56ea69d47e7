/*
 * Lists the kinds of tolerance measurement, each with a Chinese display label in its Description
 * attribute. Values count up by one from Point = 0, so inserting or reordering members changes the
 * numbers of all later members.
 */
using System.ComponentModel;

namespace Keyboard.Material.Component
{
    public enum ToleranceType
    {
        [Description("测量点")] Point = 0,

        /// <summary>
        /// Slant members pair two points of a key: left, right or middle, with top or bottom. For
        /// example, Slant_LT_RT = 1 pairs left-top with right-top.
        /// </summary>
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
        [Description("上侧相邻差")] Alignment_Top,
        [Description("下侧相邻差")] Alignment_Bottom,
        [Description("普通测量点")] Normal,
        [Description("球头测量点")] Ball,
        [Description("基准相邻点")] AdjacentPointsBase,
        [Description("顶针相邻点")] AdjacentPointsThimble,
        [Description("左右高度差")] DistanceX,
        [Description("上下高度差")] DistanceY,
        [Description("键内倾斜(X轴方向)")] InKeySlantLeft2Right,
        [Description("键内倾斜(Y轴方向)")] InKeySlantUp2Down,
        [Description("键内倾斜(对角X轴方向)")] InKeySlantLeftUp2RightDown,
        [Description("键内倾斜(对角Y轴方向)")] InKeySlantRightUp2LeftDown,
        /// <summary>
        /// InKeySlantXUp = 23 through InKeySlantYRight = 26 are labelled as space-bar variants.
        /// </summary>
        [Description("空格键(X轴向上)")] InKeySlantXUp,
        [Description("空格键(X轴向下)")] InKeySlantXDown,
        [Description("空格键(Y轴向左)")] InKeySlantYLeft,
        [Description("空格键(Y轴向右)")] InKeySlantYRight,
    }
}
