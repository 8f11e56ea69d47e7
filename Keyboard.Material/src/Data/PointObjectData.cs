/*
 * Holds a measuring point's centre and sample radius, raising PropertyChanged only when a setter
 * gets a value that differs from the stored one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Keyboard.Material.PropertyConverter;

namespace Keyboard.Material.Data
{
    /// <summary>
    /// A measuring point: its Location and the Radius around it that is sampled.
    /// </summary>
    public class PointObjectData : INotifyPropertyChanged
    {
        private PointF _location;
        private float _radius;

        [TypeConverter(typeof(PointFConverter))]
        public PointF Location
        {
            get => _location;
            set
            {
                if (value == _location) return;
                _location = value;
                OnPropertyChanged();
            }
        }

        public float Radius
        {
            get => _radius;
            set
            {
                // An exact float test: assigning 5f twice raises once, while a NaN radius raises
                // every time, since NaN never equals itself.
                if (value == _radius) return;
                _radius = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Plain PropertyChangedEventArgs here, so a handler that tests for
            // KeyPropertyChangedEventArgs ignores point changes.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
