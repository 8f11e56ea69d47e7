using System.ComponentModel;

namespace SeldeVan.Material
{
    /// <summary>
    /// Per-key choice between normal detection and thimble detection.
    /// </summary>
    public enum DetectKeyMode
    {
        /// <summary>
        /// 普通模式
        /// </summary>
        [Description("普通模式")]
        Normal = 0,

        /// <summary>
        /// 顶针模式
        /// </summary>
        [Description("顶针模式")]
        Thimble = 1,
    }

    /// <summary>
    /// Same values as DetectKeyMode, but applied per step.
    /// </summary>
    public enum DetectStepMode
    {
        /// <summary>
        /// 普通模式
        /// </summary>
        [Description("普通模式")]
        Normal = 0,

        /// <summary>
        /// 顶针模式
        /// </summary>
        [Description("顶针模式")]
        Thimble = 1,
    }
}
