/*
 * Name and value pair whose ToString returns Name, so controls that show objects as text display
 * the name; the non-generic form uses int values.
 */
namespace Keyboard.Core
{
    public class NameValueDto : NameValueDto<int>
    {
        public NameValueDto(string name, int value) : base(name, value)
        {
        }
    }

    public class NameValueDto<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }

        public NameValueDto(string name, T value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString() => Name;
    }
}
