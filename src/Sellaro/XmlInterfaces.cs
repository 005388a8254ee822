using System.Xml.Linq;

namespace Sellaro.Xml
{
    /// <summary>
    /// Writes itself as an XML element.
    /// </summary>
    public interface IXmlSerializableObject
    {
        XElement ToXml();
    }

    /// <summary>
    /// Fills itself from an XML element.
    /// </summary>
    public interface IXmlDeserializableObject
    {
        void FromXml(XElement element);
    }

    /// <summary>
    /// Adds a sign to the element it is given.
    /// </summary>
    public interface IXmlSign
    {
        void Sign(XElement root);
    }
}
