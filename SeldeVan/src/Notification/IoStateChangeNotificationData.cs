using System.Collections.Generic;
using SeldeVan.IO;
using Keyboard.Core.Notification;

namespace SeldeVan.Notification
{
    /// <summary>
    /// The ports of one IO group (mode and extension card) whose level changed in one poll.
    /// </summary>
    public class IoStateChangeNotificationData : INotificationData
    {
        /// <summary>
        /// 0 input, 1 output
        /// </summary>
        public int IoMode { get; set; }

        public int ExtendCardNo { get; set; }

        /// <summary>
        /// The levels of all the group's bits after the change, port 0 first.
        /// </summary>
        public bool[] IoBitArray { get; set; }

        public List<IoPortItem> PortItems { get; set; }

        public bool HaveChanged => PortItems != null && PortItems.Count > 0;
    }
}
