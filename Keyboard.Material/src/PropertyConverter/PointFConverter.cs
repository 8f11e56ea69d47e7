/*
 * Converts a PointF to and from "X, Y" text in the given culture. It also shows X and Y as child
 * rows, and a new point is built from them through CreateInstance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Keyboard.Material.PropertyConverter
{
    /// <summary>
    /// Edits a PointF in a property grid as "X, Y" text or through its X and Y.
    /// </summary>
    public class PointFConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string text)) return base.ConvertFrom(context, culture, value);
            // "12.5, 3" gives 12.5 and 3; in a culture whose decimal separator is a comma, "1,5,
            // 2" splits into three parts and throws.
            var parts = text.Split(',');
            if (parts.Length != 2) throw new FormatException($"\"{text}\" is not \"X, Y\"");
            // A null culture falls back to the current one; float.Parse throws FormatException on
            // a part such as "a".
            culture = culture ?? CultureInfo.CurrentCulture;
            return new PointF(float.Parse(parts[0].Trim(), culture), float.Parse(parts[1].Trim(), culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            // Any other value or target type goes to the base converter.
            if (destinationType == typeof(string) && value is PointF point)
                return string.Format(culture ?? CultureInfo.CurrentCulture, "{0}, {1}", point.X, point.Y);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Edits to X or Y yield a fresh PointF from CreateInstance, because the grid rebuilds the
        /// point instead of changing it in place.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) => true;

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) =>
            new PointF((float)propertyValues["X"], (float)propertyValues["Y"]);

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            // Only X and Y are kept, which hides PointF's other public properties such as IsEmpty.
            var properties = TypeDescriptor.GetProperties(typeof(PointF), attributes);
            return new PropertyDescriptorCollection(new[] { properties["X"], properties["Y"] });
        }
    }
}
