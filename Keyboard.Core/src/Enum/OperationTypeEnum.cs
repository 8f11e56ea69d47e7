using System.ComponentModel;

namespace Keyboard.Core.Enum
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationTypeEnum
    {
        /// <summary>
        /// 查询
        /// </summary>
        [Description("查询")]
        View = 0,
        /// <summary>
        /// 新增
        /// </summary>
        [Description("新增")]
        Add = 1,
        /// <summary>
        /// 编辑
        /// </summary>
        [Description("修改")]
        Edit = 2,
        /// <summary>
        /// 删除
        /// </summary>
        [Description("删除")]
        Delete = 3,
        /// <summary>
        /// 管理
        /// </summary>
        [Description("管理")]
        Manager = 4,
        /// <summary>
        /// 导出
        /// </summary>
        [Description("导出")]
        Export = 5,
        /// <summary>
        /// 设置
        /// </summary>
        [Description("设置")]
        Setting = 6,
    }
}
