using Keyboard.Core.Notification;

namespace SeldeVan.Notification
{
    /// <summary>
    /// The material named ProjectName was chosen by its IO port; AutoStart asks to start again
    /// on it.
    /// </summary>
    public class ProjectChangedEventNotificationData : INotificationData
    {
        public string ProjectName { get; set; }

        public int IoPort { get; set; }

        public bool AutoStart { get; set; }
    }
}
