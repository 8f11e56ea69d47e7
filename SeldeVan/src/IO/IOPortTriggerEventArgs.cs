using System;

namespace SeldeVan.IO
{
    /// <summary>
    /// A monitored port's level change: the port's configuration, the level read and how many
    /// times the port has triggered since the monitor started.
    /// </summary>
    public class IOPortTriggerEventArgs : EventArgs
    {
        public int Port { get; set; }

        public string Name { get; set; }

        public IOPortEventType EventType { get; set; }

        /// <summary>
        /// The port's configured active level.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// The level the port changed to.
        /// </summary>
        public int TriggerLevel { get; set; }

        public long Count { get; set; }
    }
}
