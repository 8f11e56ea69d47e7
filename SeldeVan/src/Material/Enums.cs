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

    /// <summary>
    /// SNCheckConfig.SNCheckMode's values.
    /// </summary>
    public enum SNCheckMode
    {
        /// <summary>
        /// 最大长度
        /// </summary>
        [Description("最大长度")]
        Max_Inclusive = 1,

        /// <summary>
        /// 固定长度
        /// </summary>
        [Description("固定长度")]
        Fixed_Inclusive = 2,
    }

    /// <summary>
    /// A step's Rotate90 value: the clockwise turn given to the scan image; -1 leaves it as scanned.
    /// </summary>
    public enum RotateType
    {
        None = -1,
        _90 = 0,
        _180 = 1,
        _270 = 2,
    }
}
