using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Sellaro.Utility
{
    public static class StringUtility
    {
        /// <summary>
        /// Compares ignoring case; with trim, surrounding white space is left out first.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other, bool trim = false)
        {
            return string.Equals(trim ? value?.Trim() : value, trim ? other?.Trim() : other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// HMAC-SHA256 of the UTF-8 text, with the UTF-8 key.
        /// </summary>
        public static byte[] HmacSha256(this string value, string key)
        {
            return HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// MD5 of the UTF-8 text.
        /// </summary>
        public static byte[] Md5(this string value)
        {
            return MD5.HashData(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// The member named by the text, or by its number; fallback when the text is missing or
        /// names no member.
        /// </summary>
        public static T ToEnum<T>(this string value, bool ignoreCase, T fallback) where T : struct, Enum
        {
            return Enum.TryParse(value, ignoreCase, out T result) && Enum.IsDefined(result) ? result : fallback;
        }

        public static T ToEnum<T>(this XElement element, bool ignoreCase, T fallback) where T : struct, Enum
        {
            return element?.Value.ToEnum(ignoreCase, fallback) ?? fallback;
        }

        /// <summary>
        /// Reads a time such as 2026-12-13 10:00:00 or 20261213100000; defaultValue when it can't.
        /// </summary>
        public static DateTime? ToDateTime(this string value, DateTime? defaultValue = null)
        {
            if (DateTime.TryParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var compact))
            {
                return compact;
            }
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : defaultValue;
        }

        public static DateTime? ToDateTime(this XElement element)
        {
            return element?.Value.ToDateTime();
        }

        public static DateTime ToDate(this string value, DateTime defaultValue, DateTimeFormat format)
        {
            if (format == DateTimeFormat.Iso8601)
            {
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var iso) ? iso : defaultValue;
            }
            return DateTime.TryParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : defaultValue;
        }

        public static DateTime ToDate(this XElement element, DateTime defaultValue, DateTimeFormat format)
        {
            return element == null ? defaultValue : element.Value.ToDate(defaultValue, format);
        }

        public static decimal ToDecimal(this string value, decimal defaultValue = 0)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        public static decimal ToDecimal(this XElement element)
        {
            return element?.Value.ToDecimal() ?? 0;
        }

        public static int ToInt32(this string value, int defaultValue = 0)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : defaultValue;
        }

        /// <summary>
        /// The text's lines, without their line breaks; blank lines are left out.
        /// </summary>
        public static IEnumerable<string> ToLines(this string value)
        {
            return value.Split('\n').Select(x => x.TrimEnd('\r')).Where(x => !string.IsNullOrWhiteSpace(x));
        }
    }
}
