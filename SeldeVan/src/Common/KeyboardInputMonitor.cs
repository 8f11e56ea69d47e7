using System;
using System.Text;
using System.Windows.Forms;

namespace SeldeVan.Common
{
    /// <summary>
    /// Reads the SN that a keyboard-wedge scanner types into the main window: each key adds to the
    /// SN (ReceiveInputKey) and Enter ends it (ReceiveFinished). Keys count only while IsStart is
    /// set and the monitor is not stopped for a part under detection.
    /// </summary>
    public class KeyboardInputMonitor
    {
        private static readonly Lazy<KeyboardInputMonitor> _lazyInstance = new Lazy<KeyboardInputMonitor>(() => new KeyboardInputMonitor());

        public static KeyboardInputMonitor Instance => _lazyInstance.Value;

        private readonly StringBuilder _buffer = new StringBuilder();

        private bool _stopped;

        public event EventHandler<string> ReceiveInputKey;

        public event EventHandler<string> ReceiveFinished;

        public bool IsStart { get; set; }

        public void Invoke(KeyEventArgs e)
        {
            if (!IsStart || _stopped || e == null)
                return;
            if (e.KeyCode == Keys.Enter)
            {
                var sn = _buffer.ToString();
                Clear();
                ReceiveFinished?.Invoke(this, sn);
                return;
            }
            char c;
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z || e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
                c = (char)e.KeyCode;
            else if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                c = (char)('0' + (e.KeyCode - Keys.NumPad0));
            else if (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)
                c = '-';
            else
                return;
            _buffer.Append(c);
            ReceiveInputKey?.Invoke(this, _buffer.ToString());
        }

        public void Clear()
        {
            _buffer.Clear();
        }

        public void Stop()
        {
            _stopped = true;
        }

        public void ReStart()
        {
            Clear();
            _stopped = false;
        }
    }
}
