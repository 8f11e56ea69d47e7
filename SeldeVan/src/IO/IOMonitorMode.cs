/*
 * Selects which input level a port watch reacts to: none, low, high or both, each with a display
 * description.
 */
using System.ComponentModel;

namespace SeldeVan.IO
{
    public enum IOMonitorMode
    {
        [Description("不监听")]
        None = -1,

        [Description("监听低电平")]
        Low = 0,

        [Description("监听高电平")]
        High = 1,

        [Description("监听所有")]
        Both = 2,
    }
}
