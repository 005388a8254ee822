using System;

namespace Sellaro.Sson
{
    /// <summary>
    /// Binds a property to a field of a separated line; the properties take the fields in the order
    /// of their numbers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SsonPropertyAttribute : Attribute
    {
        public SsonPropertyAttribute(string header, int number)
        {
            Header = header;
            Number = number;
        }

        public SsonPropertyAttribute(int number, string header)
            : this(header, number)
        {
        }

        public string Header { get; }

        public int Number { get; }
    }
}
