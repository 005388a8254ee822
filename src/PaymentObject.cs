/*
 * Turns payment request objects into signed XML or JSON, and reads payment responses back into
 * objects. ToJson and ToXml both serialize the object with XmlSerializer and load the result as an
 * XElement. They then let a subclass add elements through Serialize and append a sign element
 * computed by DoSign. The keyed Deserialize checks the signature only when the target type is
 * ISingable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Sellaro.Utility;
using Sellaro.Xml;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin
{
	/// <summary>
	/// 微信支付请求对象的基类
	/// </summary>
	public abstract class PaymentObject
	{
		/// <summary>
		/// 将对象序列化为JSON格式
		/// </summary>
		public JObject ToJson(string key)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
			MemoryStream memoryStream = new MemoryStream();
			StreamWriter writer = new StreamWriter(memoryStream, System.Text.Encoding.UTF8);
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// The empty prefix and namespace stop XmlSerializer from writing the xsi and xsd
			// declarations onto the root element.
			ns.Add("", "");
			xmlSerializer.Serialize(writer, this, ns);

			memoryStream.Position = 0;
			var reader = new StreamReader(memoryStream, System.Text.Encoding.UTF8);
			var xele = XElement.Load(reader);
			// Serialize runs before signing, so any elements a subclass adds are covered by the
			// signature.
			Serialize(xele);
			// Only ToJson calls the virtual Sign, while ToXml repeats its steps inline, so
			// overriding Sign changes the JSON output only.
			this.Sign(key, xele);

			JObject json = new JObject();
			foreach (var ele in xele.Elements())
			{
				// Every property becomes a string, and a nested element's Value joins all of its
				// descendant text.
				json[ele.Name.ToString()] = ele.Value;
			}
			return json;
		}

		/// <summary>
		/// 为对象签名
		/// </summary>
		protected virtual void Sign(string key, XElement xele)
		{
			xele.Element("sign")?.Remove();
			xele.Add(new XElement("sign", DoSign(xele, key)));
		}

		/// <summary>
		/// 将对象序列化为XML格式
		/// </summary>
		internal string ToXml(string key)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
			MemoryStream memoryStream = new MemoryStream();
			StreamWriter writer = new StreamWriter(memoryStream, System.Text.Encoding.UTF8);
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", "");
			xmlSerializer.Serialize(writer, this, ns);

			memoryStream.Position = 0;
			var reader = new StreamReader(memoryStream, System.Text.Encoding.UTF8);
			var xele = XElement.Load(reader);
			Serialize(xele);
			xele.Element("sign")?.Remove();
			xele.Add(new XElement("sign", DoSign(xele, key)));
			return xele.ToString(SaveOptions.None);
		}

		protected virtual void Serialize(XElement xelement)
		{

		}

		/// <summary>
		/// 计算签名
		/// </summary>
		protected string DoSign(XElement xelement, string key)
		{
			var keyEle = new XElement("key", key);

			// Empty elements are kept. With b=2, a=1, sign=X and key K, the string is
			// a=1&b=2&key=K.
			var items = xelement.Elements()
				.Where(x => !string.Equals(x.Name.ToString(), "sign", StringComparison.OrdinalIgnoreCase))
				.OrderBy(x => x.Name.ToString(), StringComparer.Ordinal)
				.Union(new[] { keyEle });
			var value = String.Join("&", items.Select(x => $"{x.Name}={x.Value}"));
			return DoSign(value, key);
		}

		/// <summary>
		/// 用使用密钥对字符串进行签名
		/// </summary>
		/// <param name="value"></param>
		/// <param name="key">商户的 key </param>
		/// <returns></returns>
		public static string DoSign(string value, string key)
		{
			// Hashes with HmacSha256 under the key, then upper-cases the hex.
			var bytes = value.HmacSha256(key);
			return bytes.ToHexString().ToUpper();
		}

		/// <summary>
		/// 反序列化支付相关请求的响应结果
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="text"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		public static T Deserialize<T>(string text, string key) where T: IDeseriableWeixinObject, new()
		{
			var wd = WeixinData.LoadFromXml(text);
			// A failed signature check returns default(T), which is null for a class, instead of
			// throwing.
			if (typeof(ISingable).IsAssignableFrom(typeof(T)))
			{
				if (!wd.VerifySign(key))
				{
					return default(T);
				}
			}
			var obj = new T();
			obj.DeserializeObject(wd);
			return obj;
		}

		/// <summary>
		/// 反序列化支付相关请求的响应结果
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="text"></param>
		/// <returns></returns>
		public static T Deserialize<T>(string text) where T : new()
		{
			T obj = new T();
			// T is created before the type test, so its constructor runs even when
			// NotSupportedException follows. XElement.Parse throws on malformed text.
			if (obj is IXmlDeserializableObject xd)
			{
				xd.FromXml(XElement.Parse(text));
			}
			else
			{
				throw new NotSupportedException();
			}
			return obj;
		}
	}
}
