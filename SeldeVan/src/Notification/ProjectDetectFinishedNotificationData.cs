using Keyboard.Core.Notification;
using SeldeVan.Detect;

namespace SeldeVan.Notification
{
    /// <summary>
    /// A detection step finished (or was cancelled) with its result.
    /// </summary>
    public class ProjectDetectFinishedNotificationData : INotificationData
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public DetectItemResult Result { get; set; }
    }
}
