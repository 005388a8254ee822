/*
 * Contract for messages that render themselves as a single XML element.
 */
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    public interface IResponseMessage
    {
        XElement ToXml();
    }
}
