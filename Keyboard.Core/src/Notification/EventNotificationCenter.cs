/*
 * Routes notifications to subscribers by the exact runtime type of the data object, keeping one
 * handler wrapper per notification type in a shared concurrent dictionary. Subscribe creates the
 * wrapper on first use and a handler around the action, both through reflection. It returns a
 * response holding the handler's tag and type for later unsubscribing. Publish hands data to the
 * wrapper for asynchronous delivery and Send for synchronous delivery; either does nothing when no
 * one has subscribed to that type.
 */
using Castle.Core.Internal;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Keyboard.Core.Notification
{
    /// <summary>
    /// 统一事件处理中心
    /// </summary>
    public static class EventNotificationCenter   
    {
        /// <summary>
        /// EventHandlerWrapper缓存
        /// </summary>
        private static readonly ConcurrentDictionary<Type, EventNotificationHandlerWrapper> EventHandlerWrappers
            = new ConcurrentDictionary<Type, EventNotificationHandlerWrapper>();

        /// <summary>
        /// 获取HandlerWrapper
        /// </summary>
        public static ConcurrentDictionary<Type, EventNotificationHandlerWrapper> HandlerWrappers => EventHandlerWrappers;

        /// <summary>
        /// 事件订阅并保存订阅集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="eventSubcribes"></param>
        public static void Subcribe<T>(Action<T> action, ref List<EventSubscribeResponse> eventSubcribes) where T : INotificationData, new()
        {
            // This overload always marks the handler as a UI target, so it runs on the subscribing
            // thread's synchronization context when there is one.
            var subcriber = Subcribe(action, true);
            // A failed subscription adds nothing to the caller's list.
            if (subcriber != null)
                eventSubcribes.Add(subcriber);
        }

        /// <summary>
        /// 事件订阅
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        public static EventSubscribeResponse Subcribe<T>(Action<T> action, bool isUiTarget = false)
            where T : INotificationData, new()
        {
            try
            {
                // A null action subscribes nothing and returns null.
                if (action == null) return null;
                var noficationType = typeof(T);
                // The wrapper is created once per notification type and then reused for every
                // later subscriber of that type.
                var wrapper = EventHandlerWrappers.GetOrAdd(noficationType, t => (EventNotificationHandlerWrapper)Activator.CreateInstance(typeof(EventNotificationHandlerWrapperImpl<>).MakeGenericType(noficationType)));
                var paramers = new object[] { action, isUiTarget };
                // The handler records the current thread's SynchronizationContext at this moment,
                // so the thread that subscribes decides where UI-target handlers later run.
                var handler = Activator.CreateInstance(typeof(EventNotificationHandler<>).MakeGenericType(noficationType), paramers);
                bool result = wrapper.TryAddHandler(handler, out var eventTag);
                if (result)
                {
                    return new EventSubscribeResponse(eventTag, noficationType);
                }
                // TryAddHandler returns false for a tag already present or a handler of the wrong
                // type; both end here with a logged error and a null result.
                LoggerHelper.Error($"subcribe event fail,eventType:{typeof(T)},eventTag:{eventTag}, same eventTag is exist!");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so callers only see null.
                LoggerHelper.Error($"subcribe event fail,eventType:{typeof(T)},error:{ex.Message}");
            }

            return null;
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public static void UnSubscribe<T>() where T : INotificationData
        {
            var eventType = typeof(T);
            if (EventHandlerWrappers.TryGetValue(eventType, out var wrapper))
            {
                // With no tag, the wrapper removes only the newest handler for T, not all of them.
                wrapper.RemoveHandler();
            }
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public static void UnSubscribe(params EventSubscribeResponse[] eventSubscribes)
        {
            if (eventSubscribes == null || eventSubscribes.Length == 0) return;
            foreach (var eventSubscriber in eventSubscribes)
            {
                // Null entries and responses without a type are skipped.
                if (eventSubscriber?.EventType == null) continue;
                var eventType = eventSubscriber.EventType;
                if (EventHandlerWrappers.TryGetValue(eventType, out var wrapper))
                {
                    wrapper.RemoveHandler(eventSubscriber.EventTag);
                }
            }
        }

        /// <summary>
        /// 异步发布通知
        /// </summary>
        /// <param name="notificationData"></param>
        public static void Publish(INotificationData notificationData)
        {
            if (notificationData == null) return;
            // Lookup uses the exact runtime type, so data of a derived class does not reach
            // subscribers of its base type.
            var eventType = notificationData.GetType();
            if (EventHandlerWrappers.TryGetValue(eventType, out var wrapper))
            {
                // Returns without waiting for the handlers to finish.
                wrapper.HandleAsync(notificationData);
            }
        }

        /// <summary>
        /// 同步发布通知
        /// </summary>
        /// <param name="notificationData"></param>      
        public static void Send(INotificationData notificationData)
        {
            if (notificationData == null) return;
            var eventType = notificationData.GetType();
            if (EventHandlerWrappers.TryGetValue(eventType, out var wrapper))
            {
                // Runs every handler before returning; an exception from a handler reaches the
                // caller.
                wrapper.Handle(notificationData);
            }
        }
    }
}
