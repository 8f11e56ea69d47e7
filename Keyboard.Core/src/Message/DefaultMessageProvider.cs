/*
 * Fallback provider: writes a message's title to the debug output, only when the message's mode
 * includes Default and the title has visible text.
 */
using System.Diagnostics;

namespace Keyboard.Core.Message
{
    public class DefaultMessageProvider : IMessageProvider
    {
        public MessageMode Mode { get; } = MessageMode.Default;

        public void Show(MessageEventArgs message)
        {
            if (message == null || !message.Mode.HasFlag(Mode) || string.IsNullOrWhiteSpace(message.Title))
                return;
            Debug.WriteLine(message.Title);
        }

        public void Dispose()
        {
        }
    }
}
