using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Utility
{
    public static class XmlUtility
    {
        /// <summary>
        /// Returns a signed copy; the element given stays as it was.
        /// </summary>
        public static XElement Sign(XElement root, IXmlSign sign)
        {
            var copy = new XElement(root);
            sign.Sign(copy);
            return copy;
        }

        /// <summary>
        /// The child's text, or defaultValue when there is no such child.
        /// </summary>
        public static string Element(this XElement root, string name, string defaultValue = "")
        {
            return root.Element(name)?.Value ?? defaultValue;
        }

        public static int Element(this XElement root, string name, int defaultValue)
        {
            return root.Element(name)?.Value.ToInt32(defaultValue) ?? defaultValue;
        }

        public static decimal Element(this XElement root, string name, decimal defaultValue)
        {
            return root.Element(name)?.Value.ToDecimal(defaultValue) ?? defaultValue;
        }

        public static DateTime Element(this XElement root, string name, DateTime defaultValue, DateTimeFormat format)
        {
            return root.Element(name).ToDate(defaultValue, format);
        }

        /// <summary>
        /// A copy whose children are ordered by name, ordinally.
        /// </summary>
        public static XElement SortByElementNames(this XElement root)
        {
            return new XElement(root.Name, root.Elements().OrderBy(x => x.Name.ToString(), StringComparer.Ordinal));
        }

        /// <summary>
        /// A copy without the children that have no text, as the one item of a sequence.
        /// </summary>
        public static IEnumerable<XElement> TrimEmpty(this XElement root)
        {
            yield return new XElement(root.Name, root.Elements().Where(x => !string.IsNullOrEmpty(x.Value)));
        }
    }
}
