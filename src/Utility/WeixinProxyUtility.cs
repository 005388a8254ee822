/*
 * Extension helpers send requests through IWeixinHttpClient or IWeixinProxy, turn error replies
 * into WeixinException, and only then deserialise the body. JSON replies fail on a nonzero
 * errcode; XML replies fail when return_code is not success, and the xml path builds T through
 * FromXml when T supports it, otherwise through XmlSerializer.
 */
using Sellaro.Utility;
using Sellaro.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
using JsonPropertyAttribute = Newtonsoft.Json.JsonPropertyAttribute;

namespace Sellaro.Weixin.Utility
{
    /// <summary>
    /// 微信代理的工具
    /// </summary>
    public static class WeixinProxyUtility
    {
        
        /// <summary>
        /// 发送Get请求，并获取JSON格式的响应
        /// </summary>        
        /// <param name="proxy"></param>
        /// <param name="url">请求的地址，相对或者绝对</param>        
        public static async Task<T> GetAsJsonAsync<T>(this IWeixinHttpClient proxy, string url)
        {
            var value = await proxy.GetAsync(url);
            // An empty or whitespace body is rejected before any parsing.
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new Exception("not response from weixin server");
            }
            // The body is parsed twice: once loosely to look for errcode, then into T.
            CheckJsonResponseError(value);
            return JsonConvert.DeserializeObject<T>(value);
        }
        /// <summary>
        /// 发送Get请求，并获取JSON格式的响应
        /// </summary>        
        /// <param name="proxy"></param>
        /// <param name="url">请求的地址，相对或者绝对</param>        
        public static async Task<T> GetAsJsonAsync<T>(this IWeixinProxy proxy, string url)
        {
            var value = await proxy.GetAsync(url);
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new Exception("not response from weixin server");
            }
            CheckJsonResponseError(value);
            return JsonConvert.DeserializeObject<T>(value);
        }

        private static void CheckJsonResponseError(string value)
        {
            // Only a JSON object is checked; an array or plain value makes obj null and passes. A
            // missing errcode or errcode 0 also passes.
            var obj = JsonConvert.DeserializeObject(value) as JObject;
            if (obj != null && obj.Property("errcode") != null && (int)obj["errcode"] != 0)
            {
                // The reply's own errcode and errmsg are carried into the exception.
                throw new WeixinException((int)obj["errcode"], (string)obj["errmsg"]);
            }
        }
        private static void CheckXmlResponseError(string value,bool ignoreNonXml=false)
        {
            // With ignoreNonXml set, a body that does not start with < is returned unchecked, so
            // plain-text replies get through PostAsString.
            if (ignoreNonXml)
            {
                if(!value.StartsWith("<")) { return; }
            }

            var xml = XElement.Parse(value);

            // Any return_code other than success raises WeixinException with code 0 and the
            // reply's return_msg.
            if (!StringUtility.EqualsIgnoreCase((string)xml.Element("return_code"), "success", true))
            {
                throw new WeixinException(0, (string)xml.Element("return_msg"));
            }

            // 这里回传回来的校验签名，我们不做校验
        }

        internal static async Task<string> PostAsString(this IWeixinProxy proxy, string url, string text, X509Certificate cer = null)
        {
            var value = await proxy.PostAsync(url, text, cer);
            // Passes true so non-xml bodies come back as they are, while xml bodies still have
            // their return_code checked.
            CheckXmlResponseError(value, true);
            return value;
        }
        internal static async Task<T> PostAsXmlAsync<T>(this IWeixinProxy proxy, string url, string text, X509Certificate cer = null)
            where T : new()
        {
            var value = await proxy.PostAsync(url, text, cer);
            // The error check runs first, so a failed return_code throws before any object is
            // built.
            CheckXmlResponseError(value);

            // Types with their own FromXml are filled by it from the parsed root; the new()
            // constraint applies on both paths.
            if (typeof(IXmlDeserializableObject).IsAssignableFrom(typeof(T)))
            {
                var result = new T() as IXmlDeserializableObject;
                result.FromXml(XElement.Parse(value));
                return (T)result;
            }
            var ser = new XmlSerializer(typeof(T));
            return (T)ser.Deserialize(new StringReader(value));
        }

    
        /// <summary>
        /// 发送JSON格式的Post请求，并获取返回的JSON数据
        /// </summary>        
        public static async Task<T> PostAsJsonAsync<T>(this IWeixinProxy proxy, string url, object data)
        { 
            // The payload is serialised with default Json.NET settings and sent with no
            // certificate; the reply is checked like the GET replies.
            var value = await proxy.PostAsync(url,JsonConvert.SerializeObject(data), null);
            CheckJsonResponseError(value);
            return JsonConvert.DeserializeObject<T>(value);
        }

       
    }
}
