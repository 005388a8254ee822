/*
 * Abstract request bases that pair an endpoint URI with an XML body; T names the response type.
 */
using System.Xml.Linq;
using Sellaro.Xml;

namespace Sellaro.Weixin.Pay
{
	public abstract class HttpGetTenpayRequest<T>
	{
		public abstract string GetUri();
	}

	public abstract class XmlTenpayRequest<T> : IXmlSerializableObject
	{
		public abstract XElement ToXml();

		public abstract string GetUri();
	}
}
