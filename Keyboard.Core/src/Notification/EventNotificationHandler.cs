using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Keyboard.Core.Notification
{
    /// <summary>
    /// 事件通知处理
    /// </summary>
    /// <typeparam name="TEventRequestData"></typeparam>
    public sealed class EventNotificationHandler<TEventRequestData> : IEventNotificationHandler<TEventRequestData>, IDisposable where TEventRequestData : INotificationData
    {
        /// <summary>
        /// 处理线程标识，默认是Ui，如果是ThreadPool线程则为null
        /// </summary>
        public SynchronizationContext Context { get; }
        /// <summary>
        /// EventTag
        /// </summary>
        public string Id { get; } = Guid.NewGuid().ToString("N").ToLower();

        /// <summary>
        /// Counts up with each handler created, so no two are tied and it never wraps.
        /// RemoveHandler orders handlers by this value to find the newest one.
        /// </summary>
        public long Tick { get; } = Interlocked.Increment(ref _lastTick);

        private static long _lastTick;

        public bool IsUiTarget { get; set; }

        /// <summary>
        /// 通知Action
        /// </summary>
        public Action<TEventRequestData> Action { get; set; }

        /// <summary>
        /// 通过Action初始化<see cref="EventNotificationHandler{TEventRequestData}"/> 的新实例。
        /// </summary>
        /// <param name="action"></param>
        public EventNotificationHandler(Action<TEventRequestData> action) : this(action, false)
        {
        }

        /// <summary>
        /// 通过Action和UI标记初始化<see cref="EventNotificationHandler{TEventRequestData}"/> 的新实例。
        /// </summary>
        /// <param name="action"></param>
        /// <param name="isUiEvent"></param>
        public EventNotificationHandler(Action<TEventRequestData> action, bool isUiEvent)
        {
            Action = action;
            IsUiTarget = isUiEvent;
            // Null on a thread-pool or console thread. In that case UI-target handlers fall back
            // to a direct call.
            Context = SynchronizationContext.Current;
        }

        /// <summary>
        /// 同步处理通知
        /// </summary>
        /// <param name="eventData"></param>
        public void Handle(TEventRequestData eventData)
        {
            if (IsUiTarget && Context != null)
            {
                Context.Send(this.ActionDelegate, eventData);
            }
            else
            {
                Action.Invoke(eventData);
            }
        }

        /// <summary>
        /// 异步处理通知
        /// </summary>
        /// <param name="eventData"></param>
        public Task HandleAsync(TEventRequestData eventData)
        {
            if (IsUiTarget && Context != null)
            {
                Context.Post(this.ActionDelegate, eventData);
                // Returns null when the action is posted to the context, so callers must allow for
                // a null task.
                return null;
            }
            // Runs on the thread pool. Exceptions from the action go into the returned task, which
            // the wrapper does not observe.
            return Task.Factory.StartNew(ActionDelegate, eventData, CancellationToken.None);
        }

        /// <summary>
        /// ActionDelegate
        /// </summary>
        /// <param name="data"></param>
        private void ActionDelegate(object data)
        {
            if (data is TEventRequestData requestData)
            {
                Action.Invoke(requestData);
            }
        }

        public void Dispose()
        {
            Debug.WriteLine($"EventHandler Dispose,Id:{Id},Tick:{Tick}");
        }    
    }
}
