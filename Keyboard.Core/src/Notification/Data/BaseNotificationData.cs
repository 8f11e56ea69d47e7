using System;
using Keyboard.Core.Notification;

namespace Keyboard.Core.Notification.Data
{
    /// <summary>
    /// BaseNotificationData
    /// </summary>
    public class BaseNotificationData : INotificationData
    {
        /// <summary>
        /// 事件发生源对象
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// 事件时间
        /// </summary>
        public DateTime Time { get; set; }
    }
}
