using System.ComponentModel;

namespace SeldeVan.IO
{
    /// <summary>
    /// Roles an IO port can be bound to. Values are explicit because they may be stored. Other uses
    /// 999 so new roles can be added below it.
    /// </summary>
    public enum IOPortEventType
    {
        /// <summary>
        /// -1 marks a port with no role.
        /// </summary>
        [Description("无")]
        None = -1,
        /// <summary>
        /// 进料
        /// </summary>
        [Description("进料")]
        Feed = 0,
        /// <summary>
        /// 相机触发
        /// </summary>
        [Description("相机触发")]
        Camera = 1,
        /// <summary>
        /// 3D扫描
        /// </summary>
        [Description("3D扫描")]
        Scan3D = 2,
        /// <summary>
        /// MES启动信号
        /// </summary>
        [Description("启动")]
        Start = 3,
        /// <summary>
        /// MES停止(暂停)信号
        /// </summary>
        [Description("停止(暂停)")]
        Stop = 4,
        /// <summary>
        /// 急停
        /// </summary>
        [Description("急停")]
        Emergency = 5,

        /// <summary>
        /// 重置信号
        /// </summary>
        [Description("复位")]
        Reset = 6,
        /// <summary>
        /// 报警灯
        /// </summary>
        [Description("报警")]
        Alarm = 7,
        /// <summary>
        /// 三色灯
        /// </summary>
        [Description("三色灯")]
        ThreeColorLight = 8,
        /// <summary>
        /// 光源
        /// </summary>
        [Description("光源控制")]
        Lighting = 9,
        /// <summary>
        /// 切换物料
        /// </summary>
        [Description("切换物料")]
        ChangeSetting = 10,
        /// <summary>
        /// 心跳
        /// </summary>
        [Description("心跳信号")]
        Ping = 11,

        /// <summary>
        /// 其他
        /// </summary>
        [Description("其他")]
        Other = 999,
    }
}
