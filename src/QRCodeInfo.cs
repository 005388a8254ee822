/*
 * Holds a QR code ticket reply read from JSON: the ticket, its URL, and expire_seconds turned into
 * a TimeSpan by SecondToTimespanConverter.
 */
using Sellaro.Weixin.JsonConverters;
using Newtonsoft.Json;
using System;

namespace Sellaro.Weixin
{
    public class QRCodeInfo
    {
        [JsonProperty("ticket")]
        public string Ticket { get; set; }

        [JsonProperty("expire_seconds")]
        [JsonConverter(typeof(SecondToTimespanConverter))]
        public TimeSpan Expire { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
