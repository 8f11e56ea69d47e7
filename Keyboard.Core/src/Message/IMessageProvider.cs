/*
 * Shows a message event through one message mode, and can be disposed.
 */
using System;

namespace Keyboard.Core.Message
{
    public interface IMessageProvider:IDisposable
    {
        MessageMode Mode { get;  }

        void Show(MessageEventArgs message);
    }
}
