/*
 * Queues on-screen notifications from any thread and hands them one at a time to every registered
 * message provider on a single background thread. Constructing the instance, normally through the
 * lazy Instance, runs Init, which seeds a default provider, creates the queue and cancellation
 * source, and starts the consumer thread. The Success, Error, Info, Warn and Send overloads build
 * a MessageEventArgs, turning a ScreenLocationType into a point on the primary screen when one is
 * given. They only enqueue it, so callers never wait for display. The DEBUG symbol defined here
 * keeps the Debug.WriteLine traces in every build.
 */
#define DEBUG

using Keyboard.Core;
using Keyboard.Core.ConcurrentCollection;
using Keyboard.Core.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Keyboard.Core.Message
{
    /// <summary>
    /// 消息通知
    /// </summary>
    public class MessageCenter : IDisposable
    {
        /// <summary>
        /// 单例对象
        /// </summary>
        private static readonly Lazy<MessageCenter> _lazyInstance = new Lazy<MessageCenter>(() => new MessageCenter());

        /// <summary>
        /// 单例对象
        /// </summary>
        public static MessageCenter Instance { get { return _lazyInstance.Value; } }

        /// <summary>
        /// ConsumeTime Interval
        /// </summary>
        const int ConsumeInterval = 200;

        /// <summary>
        /// NotifyMessageQueue
        /// </summary>
        private SemaphoreSlimQueueWorker<MessageEventArgs> _notifyMessageQueue;

        /// <summary>
        /// Cancellation Token Source
        /// </summary>
        private CancellationTokenSource _cancellationToken;

        /// <summary>
        /// if Inited
        /// </summary>
        private bool _isInit;

        /// <summary>
        /// 对象是否被释放
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// GC触发的提示消息
        /// </summary>
        private string _gcMessage;

        /// <summary>
        /// Monitor Thread
        /// </summary>
        private Thread _monitorThread;

        /// <summary>
        /// Success Message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Success(string title, MessageMode mode, ScreenLocationType location)
        {
            // The enum is resolved to pixel coordinates at call time, from the primary screen's
            // bounds as they are then.
            var point = GetScreenLocation(location);
            Success(title, mode, point);
        }

        /// <summary>
        /// Success Message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Success(string title, MessageMode mode, Point location = default)
        {
            // When no location is passed, Location stays Point.Empty, that is (0, 0).
            var args = new MessageEventArgs
            {
                Title = title,
                Location = location,
                Type = MessageType.Success,
                Mode = mode
            };
            // Only enqueues; the providers show the message later on the consumer thread.
            ProduceMessage(args);
        }

        /// <summary>
        /// Error Details
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Error(string title, MessageMode mode, ScreenLocationType location, Exception error = null)
        {
            var point = GetScreenLocation(location);
            Error(title, mode, point, error);
        }

        /// Error Details
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Error(string title, MessageMode mode, Point location = default, Exception error = null)
        {
            // The exception travels in the args for providers to use; Details is left unset.
            var args = new MessageEventArgs
            {
                Title = title,
                Location = location,
                Type = MessageType.Error,
                Mode = mode,
                Error = error,
            };
            ProduceMessage(args);
        }

        /// <summary>
        /// Info Details
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Info(string title, MessageMode mode, ScreenLocationType location)
        {
            var point = GetScreenLocation(location);
            Info(title, mode, point);
        }

        /// Info Details
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Info(string title, MessageMode mode, Point location = default)
        {
            var args = new MessageEventArgs
            {
                Title = title,
                Location = location,
                Type = MessageType.Info,
                Mode = mode
            };
            ProduceMessage(args);
        }

        /// <summary>
        /// Warn Message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Warn(string title, MessageMode mode, ScreenLocationType location)
        {
            var point = GetScreenLocation(location);
            Warn(title, mode, point);
        }

        /// Warn Message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Warn(string title, MessageMode mode, Point location = default)
        {
            var args = new MessageEventArgs
            {
                Title = title,
                Location = location,
                Type = MessageType.Warn,
                Mode = mode
            };
            ProduceMessage(args);
        }

        /// <summary>
        /// Warn Message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="parentForm"></param>
        public void Send(string title, MessageType type,
            MessageMode mode, Point location = default)
        {
            // Send takes any MessageType, so it covers the same ground as the four typed helpers.
            var args = new MessageEventArgs
            {
                Title = title,
                Location = location,
                Type = type,
                Mode = mode
            };
            ProduceMessage(args);
        }

        /// <summary>
        /// These short overloads use the combined Global and Status flags as the mode and the
        /// default location.
        /// </summary>
        public void Error(string title) => Error(title, MessageMode.Global | MessageMode.Status);

        public void Info(string title) => Info(title, MessageMode.Global | MessageMode.Status);

        public void Warn(string title) => Warn(title, MessageMode.Global | MessageMode.Status);

        public void Send(string title, MessageType type) => Send(title, type, MessageMode.Global | MessageMode.Status);

        /// <summary>
        /// Produces the specified message in new thread by consumer thread.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ProduceMessage(MessageEventArgs message)
        {
            // Add hands the message to the queue drained by the consumer thread started in Init.
            _notifyMessageQueue.Add(message);
        }

        /// <summary>
        /// GetScreenLocation
        /// </summary>
        /// <param name="type"></param>
        /// <param name="EdgeWith"></param>
        /// <returns></returns>
        public static Point GetScreenLocation(ScreenLocationType type)
        {
            // Bounds covers the whole primary screen, taskbar included; the primary screen starts
            // at (0, 0), so Left and Top are 0 here.
            var rect = Screen.PrimaryScreen.Bounds;
            // A type not handled by the switch falls back to 20 pixels in from the right and
            // bottom edges.
            var point = new Point(rect.Width - 20, rect.Height - 20);
            // Index 0 (20) is the horizontal margin and index 1 (30) the vertical one, except in
            // MiddleCenter, which uses 20 for both.
            var defaultSpace = new[] { 20, 30 };
            switch (type)
            {
                case ScreenLocationType.TopLeft:
                    point.X = rect.Left + defaultSpace[0];
                    point.Y = rect.Top + defaultSpace[1];
                    break;
                case ScreenLocationType.TopRight:
                    point.X = rect.Right - defaultSpace[0];
                    point.Y = rect.Top + defaultSpace[1];
                    break;
                case ScreenLocationType.TopCenter:
                    // Centred cases shift 150 left of the middle; on a 1920 by 1080 screen
                    // TopCenter gives (810, 30).
                    point.X = rect.Width / 2 - 150;
                    point.Y = rect.Top + defaultSpace[1];
                    break;
                case ScreenLocationType.MiddleCenter:
                    // On a 1920 by 1080 screen this gives (940, 520).
                    point.X = rect.Width / 2 - defaultSpace[0];
                    point.Y = rect.Height / 2 - defaultSpace[0];
                    break;
                case ScreenLocationType.BottomLeft:
                    point.X = rect.Left + defaultSpace[0];
                    point.Y = rect.Bottom - defaultSpace[1];
                    break;
                case ScreenLocationType.BottomRight:
                    // On a 1920 by 1080 screen BottomRight gives (1900, 1050) and TopRight gives
                    // (1900, 30).
                    point.X = rect.Right - defaultSpace[0];
                    point.Y = rect.Bottom - defaultSpace[1];
                    break;
                case ScreenLocationType.BottomCenter:
                    point.X = rect.Width / 2 - 150;
                    point.Y = rect.Bottom - defaultSpace[1];
                    break;
            }
            return point;
        }

        /// <summary>
        /// 消息提供者
        /// </summary>
        private ConcurrentDictionary<string, IMessageProvider> _messageProviders = new ConcurrentDictionary<string, IMessageProvider>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageCenter"/> class.
        /// </summary>
        public MessageCenter()
        {
            // The constructor starts the consumer thread, so even a direct new MessageCenter()
            // gets its own queue and thread, separate from Instance.
            Init();
        }

        /// <summary>
        /// 注册消息提供者
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public bool Register<T>() where T : IMessageProvider => Register(typeof(T));

        /// <summary>
        /// 注册消息提供者: a type that implements IMessageProvider
        /// </summary>
        public bool Register(Type providerType)
        {
            // Providers are keyed by full type name, so one instance per type is kept.
            var providerName = providerType.FullName;
            if (_messageProviders.ContainsKey(providerName))
            {
                // A type already registered, including the DefaultMessageProvider seeded by Init,
                // is refused with false and not instantiated again.
                return false;
            }
            // The type needs a public parameterless constructor, and the cast throws if the type
            // does not implement IMessageProvider.
            var provider = (IMessageProvider)Activator.CreateInstance(providerType);
            return _messageProviders.TryAdd(providerName, provider);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Repeated calls after a successful Init do nothing.
            if (_isInit) return;
            // The default provider is added only to an empty table; since the constructor calls
            // Init first, it is present alongside any provider registered later.
            if (_messageProviders.IsEmpty)
            {
                var defaultProvider = new DefaultMessageProvider();
                _messageProviders.TryAdd(defaultProvider.GetType().FullName, defaultProvider);
            }
            _notifyMessageQueue = new SemaphoreSlimQueueWorker<MessageEventArgs>();
            _cancellationToken = new CancellationTokenSource();
            // IsBackground means this thread does not keep the process alive once the foreground
            // threads end.
            _monitorThread = new Thread(ConsumeMessageAsync) { IsBackground = true, Priority = ThreadPriority.Highest };
            _monitorThread.Start();
            _isInit = true;
        }

        /// <summary>
        /// ConsumeTime MessageAsync
        /// </summary>
        private void ConsumeMessageAsync()
        {
            // Runs until Dispose cancels the token.
            while (!_cancellationToken.IsCancellationRequested)
            {
                ConsumeMessageProcessAsync();
            }
        }

        /// <summary>
        /// 消费消息
        /// </summary>
        private void ConsumeMessageProcessAsync()
        {
            if (_cancellationToken.Token.IsCancellationRequested) return;
            // Take receives the token and ConsumeInterval (200 ms) as its wait; when it returns
            // false the loop comes round and checks cancellation again.
            if (_notifyMessageQueue.Take(out var item, _cancellationToken.Token, ConsumeInterval))
            {
                Debug.WriteLine("ConsumeMessageAsync Process Start");
                try
                {
                    // Every provider sees each message in turn. The try covers the whole loop, so
                    // an exception from one provider skips the providers after it for that message
                    // and is only written to debug output.
                    foreach (var provider in _messageProviders.Values)
                    {
                        provider?.Show(item);
                    }
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("ConsumeMessageAsync Process Error:" + ex.Message);
                }
                Debug.WriteLine("ConsumeMessageAsync Process End");
            }
        }

        /// <summary>
        /// Publics the dispose.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize keeps the finalizer from running again after an explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);  // 阻止调用终结器
        }

        /// <summary>
        /// 释放数据。
        /// </summary>
        /// <param name="disposing">是否释放Management Memory Object</param>
        protected virtual void Dispose(bool disposing)
        {
            // _disposed makes a second Dispose a no-op.
            if (!this._disposed)
            {
                this._gcMessage = disposing ? "对象正常释放！" : "对象被GC自动释放！";
                // Cancelling ends the consumer loop at its next check, which comes after the
                // current Take returns.
                _cancellationToken?.Cancel();
                _notifyMessageQueue?.Dispose();
                _disposed = true;
                // Clearing _isInit means a later Init call builds a new queue, token source and
                // thread.
                _isInit = false;
            }
        }

        /// <summary>
        /// MessageCenter析构
        /// </summary>
        ~MessageCenter()
        {
            // The finalizer takes the same path with disposing false.
            this.Dispose(false);
        }
    }
}
