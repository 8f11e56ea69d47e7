/*
 * Bit flags meant to be combined with |. The uint base type lets ES_CONTINUOUS use the top bit.
 */
using System;

namespace Keyboard.Core
{
    [FlagsAttribute]
    public enum ExecutionState : uint
    {
        ES_SYSTEM_REQUIRED = 0x00000001,   //通知系统，正在使用-----防止系统进入睡眠
        ES_DISPLAY_REQUIRED = 0x00000002,
        ES_AWAYMODE_REQUIRED = 0x00000040,
        ES_CONTINUOUS = 0x80000000,  //通知系统应保持上一通知的执行状态
    }
}
