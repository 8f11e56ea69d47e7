using Keyboard.Core.Notification;
using SeldeVan.Detect;
using SeldeVan.Material;

namespace SeldeVan.Notification
{
    /// <summary>
    /// The 3D scan of a part's detection step finished, successfully or not.
    /// </summary>
    public class ProjectScanFinishedNotificationData : INotificationData
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public DetectItemResult Result { get; set; }

        public string SerialNumber { get; set; }

        public SeldeVanStepItem StepItem { get; set; }
    }
}
