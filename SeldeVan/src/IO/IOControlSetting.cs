using System.Collections.Generic;

namespace SeldeVan.IO
{
    /// <summary>
    /// IO设置: the controller (a name registered in IOMonitorManager), its port groups and ports.
    /// </summary>
    public class IOControlSetting
    {
        public string IOControllerType { get; set; } = nameof(LocalVisualIOController);

        /// <summary>
        /// One group per direction by default, input at Sequence 0 and output at Sequence 1, each
        /// with 32 channels, so the monitor can run before the settings dialog is opened.
        /// </summary>
        public List<IOCardGroup> IOGroups { get; set; } = new List<IOCardGroup>
        {
            new IOCardGroup { GroupNumber = 0, Sequence = 0, Type = 0, Channels = 32 },
            new IOCardGroup { GroupNumber = 0, Sequence = 1, Type = 1, Channels = 32 },
        };

        public List<IOPortSetting> Ports { get; set; } = new List<IOPortSetting>();
    }

    /// <summary>
    /// A group of ports read or written together as one 32-bit word. Type 0 input, 1 output.
    /// </summary>
    public class IOCardGroup
    {
        public int GroupNumber { get; set; }

        public int Sequence { get; set; }

        public int Type { get; set; }

        public int Channels { get; set; }

        public int ExtendCardNo { get; set; }
    }

    /// <summary>
    /// One configured port. Mode 0 input, 1 output; Level is the active level.
    /// </summary>
    public class IOPortSetting
    {
        public string Name { get; set; }

        public int Port { get; set; }

        public int Mode { get; set; }

        public int ExtendCardNo { get; set; }

        public IOPortEventType EventType { get; set; }

        public IOMonitorMode MonitorMode { get; set; }

        public int Level { get; set; }

        public int ReverseLevel => Level == 0 ? 1 : 0;

        /// <summary>
        /// 脉冲时长(ms)
        /// </summary>
        public int Duration { get; set; }

        public int Priority { get; set; }
    }
}
