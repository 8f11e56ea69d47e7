using System;
using System.ComponentModel;

namespace Keyboard.Core.Enum
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FileTypeEnum
    {
        /// <summary>
        /// 其他
        /// </summary>
        [Description("其他文件")]
        Other = 99,

    }
}
