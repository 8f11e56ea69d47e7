using System;
using System.ComponentModel;
using System.Linq;

namespace Keyboard.Material.PropertyConverter
{
    /// <summary>
    /// Shows an object expandable in a property grid, with its properties in the order the class
    /// declares them rather than by name.
    /// </summary>
    public class SorterObjectConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            var properties = base.GetProperties(context, value, attributes);
            return properties?.Sort(value.GetType().GetProperties().Select(x => x.Name).ToArray());
        }
    }
}
