/*
 * Contract for a disposable handler of notification data, called through Handle or HandleAsync. It
 * also exposes an id, a tick, its callback, a synchronization context and whether it targets the
 * UI. The contravariant type parameter lets a handler of a base data type accept derived data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Keyboard.Core.Notification
{
    public interface IEventNotificationHandler<in TEventRequestData> : IDisposable where TEventRequestData : INotificationData
    {
        string Id { get; }

        long Tick { get; }

        bool IsUiTarget { get; }

        Action<TEventRequestData> Action { get; }

        SynchronizationContext Context { get; }

        /// <summary>
        /// 事件通知处理回调，供框架调用
        /// </summary>
        /// <param name="eventData"></param>
        void Handle(TEventRequestData eventData);
        Task HandleAsync(TEventRequestData eventData);

    }
}
