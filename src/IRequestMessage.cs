/*
 * Contract for messages that populate themselves from a parsed XML element.
 */
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    public interface IRequestMessage
    {
        void FromXml(XElement element);
    }
}
