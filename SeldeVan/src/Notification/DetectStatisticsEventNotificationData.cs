using Keyboard.Core.Notification;
using SeldeVan.Detect;

namespace SeldeVan.Notification
{
    /// <summary>
    /// The yield statistics changed; SerialNumber and IsNG are set when a part has just finished.
    /// </summary>
    public class DetectStatisticsEventNotificationData : INotificationData
    {
        public Statistics Data { get; set; }

        public string SerialNumber { get; set; }

        public bool? IsNG { get; set; }
    }
}
