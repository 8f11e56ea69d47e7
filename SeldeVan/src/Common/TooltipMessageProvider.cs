/*
 * Shows messages in ToolTip mode as a tooltip over the first live open form, at the message's
 * Location. The UI SynchronizationContext is captured in the constructor and used to post each
 * message. When there is no context, an empty title, a mode mismatch, or no usable form, nothing
 * is shown.
 */
using Keyboard.Core.Message;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace SeldeVan.Common
{
    public class TooltipMessageProvider : IMessageProvider
    {
        private readonly SynchronizationContext _uiSynchronizationContext;
        public MessageMode Mode { get; } = MessageMode.ToolTip;
        private readonly ToolTip _toolTip;
        public TooltipMessageProvider()
        {
            _uiSynchronizationContext = SynchronizationContext.Current;
            // The tooltip closes by itself after 5000 ms and appears 100 ms after it is triggered.
            // ShowAlways keeps it visible even when the form is not active.
            _toolTip = new ToolTip
            {
                IsBalloon = false,
                ShowAlways = true,
                AutoPopDelay = 5000,
                InitialDelay = 100,
                ReshowDelay = 0,
                ToolTipIcon = ToolTipIcon.Info,
                ToolTipTitle = "提示信息",
                Active = true
            };
        }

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
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !x.IsDisposed && x.IsHandleCreated);
                if (form == null)
                    return;
                // Location is taken relative to the chosen form, so the same point can land in
                // different screen places if another form comes first in OpenForms.
                _toolTip.Show(messageData.Title, form, messageData.Location);
            }
        }


        /// <summary>
        /// Maps message types to icons. Warning gives Hand, Error gives Exclamation, and other
        /// types give Asterisk.
        /// </summary>
        private MessageBoxIcon GetMessageBoxIcon(MessageType type)
        {
            switch (type)
            {
                case MessageType.Info:
                    return MessageBoxIcon.Asterisk;
                case MessageType.Warning:
                    return MessageBoxIcon.Hand;
                case MessageType.Error:
                    return MessageBoxIcon.Exclamation;
                default:
                    return MessageBoxIcon.Asterisk;
            }
        }
        /// <summary>
        /// Releases the single ToolTip that every message shown by this provider reuses.
        /// </summary>
        public void Dispose()
        {
            _toolTip?.Dispose();
        }
    }
}
