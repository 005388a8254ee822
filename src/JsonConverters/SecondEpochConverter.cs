using System;
using Newtonsoft.Json;

namespace Sellaro.Weixin.JsonConverters
{
    /// <summary>
    /// Reads Unix seconds into that moment, in local time; writes it back as seconds.
    /// </summary>
    class SecondEpochConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((long)(((DateTime)value).ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return DateTime.UnixEpoch.AddSeconds(Convert.ToInt64(reader.Value)).ToLocalTime();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }
    }
}
