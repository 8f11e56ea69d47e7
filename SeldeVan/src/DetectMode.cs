using System.ComponentModel;

namespace SeldeVan
{
    /// <summary>
    /// Scan modes per pass. The two-part values name the forward pass first, then the reverse pass.
    /// </summary>
    public enum DetectMode
    {
        /// <summary>
        /// 普通模式(正扫)
        /// </summary>
        [Description("普通模式(正扫)")]
        Normal = 0,

        /// <summary>
        /// 顶针模式(正扫)
        /// </summary>
        [Description("顶针模式(正扫)")]
        Thimble = 1,

        /// <summary>
        /// 顶针模式(正扫) - 普通模式(反扫)
        /// </summary>
        [Description("顶针模式(正扫) - 普通模式(反扫)")]
        Thimble_Normal = 2,
        /// <summary>
        /// 普通模式(正扫) - 顶针模式(反扫)
        /// </summary>
        [Description("普通模式(正扫) - 顶针模式(反扫)")]
        Normal_Thimble = 3
    }
}
