/*
 * Shows a modal message box on the UI thread for messages whose Mode includes MessageBox. Show
 * filters and posts to the SynchronizationContext captured at construction. ShowInternal then
 * shows the box only while at least one open form exists that is not disposed and has a handle.
 */
using Keyboard.Core.Message;
using System;
using System.Windows.Forms;
using System.Linq;
using System.Threading;

namespace SeldeVan.Common
{
    public class MessageBoxProvider : IMessageProvider
    {
        private readonly SynchronizationContext _uiSynchronizationContext;
        public MessageMode Mode { get; } = MessageMode.MessageBox;
        public MessageBoxProvider()
        {
            _uiSynchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Returns at once without showing anything when the title is empty, the mode does not
        /// match, or no UI context was captured.
        /// </summary>
        public void Show(MessageEventArgs message)
        {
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
                // This form is only a check that the UI is alive. It is not passed as the owner of
                // the box.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !x.IsDisposed && x.IsHandleCreated);
                if (form == null)
                    return;
                MessageBox.Show(messageData.Title, "提示", MessageBoxButtons.OK, GetMessageBoxIcon(messageData.Type));
            }
        }

        private MessageBoxIcon GetMessageBoxIcon(MessageType type)
        {
            // Warning maps to Exclamation and Error to Hand. Unknown types get the Info icon.
            switch (type)
            {
                case MessageType.Info:
                    return MessageBoxIcon.Asterisk;
                case MessageType.Warning:
                    return MessageBoxIcon.Exclamation;
                case MessageType.Error:
                    return MessageBoxIcon.Hand;
                default:
                    return MessageBoxIcon.Asterisk;
            }
        }
        public void Dispose()
        {
        }
    }
}
