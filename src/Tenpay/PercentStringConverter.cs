/*
 * Converts decimal properties to and from percent strings in JSON. Empty or blank input keeps the
 * existing value.
 */
using System;
using Newtonsoft.Json;

namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// 在小数与百分比字符串（例如，2.11%）之间进行转换
    /// </summary>
    public class PercentStringConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((decimal) value).ToString("P2"));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var val = reader.Value?.ToString();
            if (string.IsNullOrWhiteSpace(val))
                return existingValue;
            // The last character, taken to be the percent sign, is dropped and the rest is divided
            // by 100, so "2.11%" gives 2.11 and then 0.0211.
            return Convert.ToDecimal(val.Substring(0, val.Length - 1)) / 100;
        }

        public override bool CanConvert(Type objectType) => objectType == typeof(decimal);
    }
}
