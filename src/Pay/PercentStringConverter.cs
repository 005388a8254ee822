/*
 * Json.NET converter for decimal values that writes them as two-decimal percent strings and reads
 * such strings back as fractions.
 */
using Newtonsoft.Json;
using System;
using Sellaro.Utility;
namespace Sellaro.Weixin.Pay {
	public class PercentStringConverter : JsonConverter {

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
			writer.WriteValue(((decimal)value).ToString("P2"));
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
			var s = reader.Value?.ToString();
			if (s.IsNullOrWhiteSpace()) return existingValue;
			// Drops the final character, the percent sign, and divides by 100, so "12.50%" reads
			// as 0.125.
			return Convert.ToDecimal(s.Substring(0, s.Length - 1)) / 100m;
		}

		public override bool CanConvert(Type objectType) {
			return typeof(decimal) == objectType;
		}
	}
}
