/*
 * Json.NET converter that reads a whole number of seconds into a TimeSpan and claims only TimeSpan
 * targets.
 */
using System;
using Newtonsoft.Json;

namespace Sellaro.Weixin.JsonConverters
{
    class SecondToTimespanConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Convert.ToInt64 accepts a number or numeric string, so 7200 gives two hours; a null
            // token value converts to 0, giving TimeSpan.Zero.
            return TimeSpan.FromSeconds(Convert.ToInt64(reader.Value));
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(TimeSpan);
        }
    }
}
