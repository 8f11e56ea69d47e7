/*
 * Passes a message on to ShowInternal only when it is non-null, its Mode includes the Database
 * flag and its Title is not blank; any other message is dropped without notice.
 */
using Keyboard.Core.Message;

namespace SeldeVan.Common
{
    /// <summary>
    /// 数据库消息提供程序
    /// </summary>
    public class DbMessageProvider : IMessageProvider
    {
        /// <inheritdoc />
        public MessageMode Mode { get; } = MessageMode.Database;

        /// <inheritdoc />
        public void Show(MessageEventArgs message)
        {
            // HasFlag lets a message aimed at several modes at once still pass, as long as
            // Database is one of them.
            if (message == null || (!message.Mode.HasFlag(Mode)) ||
                string.IsNullOrWhiteSpace(message.Title))
            {
                return;
            }

            ShowInternal(message);
        }

        private void ShowInternal(MessageEventArgs message)
        {
        }

        public void Dispose()
        {
        }
    }
}
