using System;
using System.Collections.Generic;
using System.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin
{
    /// <summary>
    /// 微信参数集合签名
    /// <remarks>
    /// <para>微信签名规则请参考此页：</para>
    /// <para> 1、公众平台：http://mp.weixin.qq.com/wiki/index.php?title=%E7%BD%91%E9%A1%B5%E6%8E%88%E6%9D%83%E8%8E%B7%E5%8F%96%E7%94%A8%E6%88%B7%E5%9F%BA%E6%9C%AC%E4%BF%A1%E6%81%AF</para>
    /// <para> 2、微信支付：http://pay.weixin.qq.com/wiki/doc/api/index.php?chapter=4_3</para>
    /// </remarks>
    /// </summary>
    public static class WeixinSign
    {
        /// <summary>
        /// 用使用密钥对键值对集合进行签名
        /// </summary>
        /// <param name="items">集合项</param>
        /// <param name="key">商户的 key </param>
        /// <returns></returns>
        public static string WxSignByHmacSha256(this IEnumerable<KeyValuePair<string, string>> items, string key)
        {

            // The key pair goes last, after sorting. For example, a=1, b=2, c=" " and key K give
            // "a=1&b=2&key=K". For HMAC the key is also the secret.
            var keyValuePair = new KeyValuePair<string, string>("key", key);

            // Whitespace-only values and sign in any casing are dropped. Keys are sorted ordinally,
            // in ASCII order.
            var nameValuePairs = items
                .Where(x => !string.IsNullOrWhiteSpace(x.Value))
                .Where(x => !x.Key.EqualsIgnoreCase("sign", true))
                .OrderBy(x => x.Key, StringComparer.Ordinal)
                .Union(new[] { keyValuePair });

            var value = String.Join("&", nameValuePairs.Select(x => $"{x.Key}={x.Value}"));

            var bytes = value.HmacSha256(key);
            return bytes.ToHexString().ToUpper();
        }


        /// <summary>
        /// 用使用密钥对键值对集合进行签名
        /// </summary>
        /// <param name="items">集合项</param>
        /// <param name="key">商户的 key </param>
        /// <returns></returns>
        public static string WxSignByMd5(this IEnumerable<KeyValuePair<string, string>> items, string key)
        {

            var keyValuePair = new KeyValuePair<string, string>("key", key);

            var nameValuePairs = items
                .Where(x => !string.IsNullOrWhiteSpace(x.Value))
                .Where(x => !x.Key.EqualsIgnoreCase("sign", true))
                .OrderBy(x => x.Key, StringComparer.Ordinal)
                .Union(new[] { keyValuePair });

            var value = String.Join("&", nameValuePairs.Select(x => $"{x.Key}={x.Value}"));

            // Here the key enters only through the "&key=" suffix of the hashed string.
            var bytes = value.Md5();
            return bytes.ToHexString().ToUpper();
        }
    }
}
