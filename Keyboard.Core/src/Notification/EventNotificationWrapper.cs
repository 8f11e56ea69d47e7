/*
 * Holds the subscribed handlers for one notification type, keyed by tag, behind a non-generic
 * base. That base lets EventNotificationCenter keep wrappers of every type in one dictionary and
 * call them with plain INotificationData. The generic implementation casts incoming data and
 * handler objects to its own type and adds handlers under their Id. It removes them by tag or
 * newest Tick, and fans each notification out to every handler synchronously or asynchronously.
 * EventSubscribeResponse carries the tag and type a subscriber needs to unsubscribe.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Keyboard.Core.Notification
{
    /// <summary>
    /// 包装事件通知接口，用于异步调用指定的通知数据类型 EventNotifHandler<TEventRequestData>.HandleAsync
    /// 模式灵感来源于MediatR
    /// </summary>
    public abstract class EventNotificationHandlerWrapper
    {
        /// <summary>
        /// 取消订阅
        /// </summary>
        public abstract bool RemoveHandler(string eventTag = null);

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="eventTag"></param>
        /// <returns></returns>
        public abstract bool TryAddHandler(object handler, out string eventTag);

        /// <summary>
        /// 同步处理通知
        /// </summary>
        /// <param name="requestData"></param>
        public abstract void Handle(INotificationData requestData);

        /// <summary>
        /// 异步处理通知
        /// </summary>
        /// <param name="requestData"></param>
        public abstract void HandleAsync(INotificationData requestData);
    }

    /// <summary>
    /// 数据包装通知接口的具体类型实现。
    /// </summary>
    /// <typeparam name="TEventRequestData">类型</typeparam>
    public sealed class EventNotificationHandlerWrapperImpl<TEventRequestData> : EventNotificationHandlerWrapper,
        IDisposable where TEventRequestData : INotificationData
    {
        /// <summary>
        /// ConcurrentDictionary<key, value>
        /// </summary>
        public ConcurrentDictionary<string, IEventNotificationHandler<TEventRequestData>> EventHandlers =
            new ConcurrentDictionary<string, IEventNotificationHandler<TEventRequestData>>();

        /// <summary>
        /// Objects that are not handlers for this data type are refused with a null tag.
        /// </summary>
        public override bool TryAddHandler(object handler, out string eventTag)
        {
            eventTag = null;
            if (!(handler is IEventNotificationHandler<TEventRequestData> eventHandler))
            {
                return false;
            }
            // The tag is the handler's Id, a GUID in lowercase "N" form, so a clash means the same
            // handler was added twice.
            eventTag = eventHandler.Id;
            return EventHandlers.TryAdd(eventTag, eventHandler);
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public override bool RemoveHandler(string eventTag = null)
        {
            IEventNotificationHandler<TEventRequestData> notifyHandler;
            if (!string.IsNullOrWhiteSpace(eventTag))
            {
                // An unknown tag leaves notifyHandler null and ends in the failure branch below.
                EventHandlers.TryGetValue(eventTag, out notifyHandler);
            }
            else
            {
                // Picks the highest Tick, meaning the newest subscription.
                notifyHandler = EventHandlers.Values.OrderBy(o => o.Tick).LastOrDefault();
            }
            if (notifyHandler == null)
            {
                LoggerHelper.Error("Remove Subcribe EventHandler Fail，EventTag:" + eventTag + " Not Exist!!");
                return false;
            }
            // TryRemove can still fail if another thread removed the same handler between the
            // lookup and here.
            if (!EventHandlers.TryRemove(notifyHandler.Id, out var value))
            {
                LoggerHelper.Error("Remove Subcribe EventHandler Error，EventTag:" + notifyHandler.Id + " TryRemove Error!!");
                return false;
            }
            // Removed handlers are disposed; EventNotificationHandler.Dispose only writes a debug
            // line.
            value?.Dispose();
            return true;
        }

        /// <summary>
        /// 发布通知
        /// </summary>
        /// <param name="requestData"></param>
        public override void Handle(INotificationData requestData)
        {
            // Data of another type is ignored.
            if (!(requestData is TEventRequestData eventData)) return;
            // Handlers run one after another on the calling thread, in the dictionary's
            // enumeration order; an exception from one stops the rest.
            foreach (var item in EventHandlers)
            {
                item.Value?.Handle(eventData);
            }
        }

        /// <summary>
        /// 异步处理通知
        /// </summary>
        /// <param name="requestData"></param>
        public override void HandleAsync(INotificationData requestData)
        {
            if (!(requestData is TEventRequestData eventData)) return;
            foreach (var item in EventHandlers)
            {
                // Returned tasks are not awaited; a handler posted to a UI context returns null,
                // which the null-conditional skips.
                item.Value?.HandleAsync(eventData)?.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Disposes every handler but leaves them in the dictionary.
        /// </summary>
        public void Dispose()
        {
            if (EventHandlers == null) return;
            foreach (var item in EventHandlers)
            {
                item.Value.Dispose();
            }
        }
    }

    /// <summary>
    /// EventSubscribeResponse
    /// </summary>
    public class EventSubscribeResponse
    {
        /// <summary>
        /// EventTag
        /// </summary>
        public string EventTag { get; private set; }
        /// <summary>
        /// EventType
        /// </summary>
        public Type EventType { get; private set; }
        /// <summary>
        /// 初始化<see cref="EventSubscribeResponse"/> 的新实例。
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="type"></param>
        public EventSubscribeResponse(string tag, Type type)
        {
            // Both values are fixed at construction and read back by
            // EventNotificationCenter.UnSubscribe.
            this.EventTag = tag;
            this.EventType = type;
        }
    }
}
