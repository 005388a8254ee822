/*
 * Holds the return_code and return_msg pair that ends a payment exchange: Ok and Fail build
 * replies, ToXml writes them under an xml root, and FromXml reads them back from a parsed reply.
 */
using Sellaro.Utility;
using Sellaro.Xml;
using System;
using System.Xml.Linq;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 通用响应
    /// </summary>
	public class CommonResponse : IXmlSerializableObject, IXmlDeserializableObject
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public ReturnCode ReturnCode { get; set; }
        public string ReturnMessage { get; set; }
        /// <summary>
        /// 返回成功
        /// </summary>
        public static CommonResponse Ok()
        {
            return new CommonResponse
            {
                ReturnCode = ReturnCode.SUCCESS,
                ReturnMessage = "OK"
            };
        }
        /// <summary>
        /// 返回失败
        /// </summary>
        public static CommonResponse Fail(string message)
        {
            return new CommonResponse
            {
                ReturnCode = ReturnCode.FAIL,
                ReturnMessage = message
            };
        }

        public XElement ToXml()
        {
            // The code is written as its upper-case enum name, such as SUCCESS, and the message is
            // cut to 128 characters, so a 200-character message keeps only its first 128.
            return new XElement("xml",
                    new XElement("return_code", ReturnCode.ToString().ToUpperInvariant()),
                    new XElement("return_msg", ReturnMessage.Substring(0, Math.Min(ReturnMessage.Length, 128))));
        }

        public void FromXml(XElement ele)
        {
            // FAIL is passed both as the text default and as the enum fallback, so a reply whose
            // return_code is missing or unrecognised reads as a failure.
            ReturnCode = StringUtility.ToEnum(XmlUtility.Element(ele, "return_code", ReturnCode.FAIL.ToString()), true, ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(ele, "return_msg", "");
        }

    }
}
