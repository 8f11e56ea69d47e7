using Keyboard.Core.Notification;
using SeldeVan.Detect;

namespace SeldeVan.Notification
{
    /// <summary>
    /// A result marker was selected on a canvas; its values go to the statistics property grid.
    /// </summary>
    public class DetectStatisticsPropertyGridEventNotificationData : INotificationData
    {
        public BaseRoiResult Data { get; set; }
    }
}
