using Keyboard.Core.Notification;
using SeldeVan.Detect;

namespace SeldeVan.Notification
{
    /// <summary>
    /// Another step's result was chosen for display.
    /// </summary>
    public class ProjectDetectStepChangedNotificationData : INotificationData
    {
        public DetectItemResult Result { get; set; }
    }
}
