/*
 * Forwards messages in ListView mode to the UI thread and raises the static MessageHandler event
 * there, with a null sender. The SynchronizationContext is captured in the constructor, so the
 * provider must be built on the UI thread. Otherwise Show drops every message. Messages with an
 * empty title, or whose Mode flags lack ListView, are ignored.
 */
using Keyboard.Core.Message;
using System;
using System.Threading;

namespace SeldeVan.Common
{
    public class ListViewProvider : IMessageProvider
    {
        private readonly SynchronizationContext _uiSynchronizationContext;
        public MessageMode Mode { get; } = MessageMode.ListView;
        /// <summary>
        /// 消息框处理函数
        /// </summary>
        public static event EventHandler<MessageEventArgs> MessageHandler;
        public ListViewProvider()
        {
            _uiSynchronizationContext = SynchronizationContext.Current;
        }

        public void Show(MessageEventArgs message)
        {
            // HasFlag lets one message target several providers at once, for example ListView
            // together with MessageBox.
            if (string.IsNullOrEmpty(message?.Title) || !message.Mode.HasFlag(Mode))
                return;

            if (_uiSynchronizationContext == null)
                return;
            _uiSynchronizationContext.Post(ShowInternal, message);
        }


        private void ShowInternal(object data)
        {
            if (data is MessageEventArgs messageData)
            {
                OnMessageHandler(messageData);
            }
        }

        public void Dispose()
        {
        }
        private static void OnMessageHandler(MessageEventArgs e)
        {
            MessageHandler?.Invoke(null, e);
        }
    }
}
