/*
 * Holds one key region's name and geometry, and raises PropertyChanged only when a setter gets a
 * value different from the stored one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Keyboard.Core.CustomEventArgs;
using Keyboard.Material.PropertyConverter;

namespace Keyboard.Material.Data
{
    /// <summary>
    /// A key region: name, centre Location, Width and Height; each change is raised as a
    /// KeyPropertyChangedEventArgs.
    /// </summary>
    public class KeyObjectData : INotifyPropertyChanged
    {
        private string _name;
        private PointF _location;
        private float _width;
        private float _height;

        public string Name
        {
            get => _name;
            set
            {
                // An equal assignment returns early, so setting the same name twice raises one
                // event, not two.
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Lets a property grid show and edit Location as "X, Y" text.
        /// </summary>
        [TypeConverter(typeof(PointFConverter))]
        public PointF Location
        {
            get => _location;
            set
            {
                // PointF equality compares X and Y exactly, so a move by any nonzero amount raises
                // an event.
                if (value == _location) return;
                _location = value;
                OnPropertyChanged();
            }
        }

        public float Width
        {
            get => _width;
            set
            {
                // An exact float test: 5f then 5f raises nothing, but a NaN width raises on every
                // assignment, since NaN never equals itself.
                if (value == _width) return;
                _width = value;
                OnPropertyChanged();
            }
        }

        public float Height
        {
            get => _height;
            set
            {
                if (value == _height) return;
                _height = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, e.g. "Height" from the Height
        /// setter, so the event names the changed property.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new KeyPropertyChangedEventArgs(propertyName));
        }
    }
}
