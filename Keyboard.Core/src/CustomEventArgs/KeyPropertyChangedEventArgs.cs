using System.ComponentModel;

namespace Keyboard.Core.CustomEventArgs
{
    /// <summary>
    /// Raised when a key's name, location or size changes.
    /// </summary>
    public class KeyPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public KeyPropertyChangedEventArgs(string propertyName) : base(propertyName)
        {
        }
    }
}
