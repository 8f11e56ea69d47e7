namespace Keyboard.Core.Notification
{
    /// <summary>
    /// Marks the data that EventNotificationCenter publishes to its subscribers.
    /// </summary>
    public interface INotificationData
    {
    }
}
