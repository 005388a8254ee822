/*
 * Holds the token reply. CreateTime is set from SystemClock when the object is constructed, and
 * Json.NET ignores it. IsExpired therefore counts ExpiresIn from when the reply was read, not from
 * when the platform issued the token.
 */
using System;
using Newtonsoft.Json;
using Sellaro.Weixin.JsonConverters;

namespace Sellaro.Weixin
{
    /// <summary>
    /// The token reply; it expires ExpiresIn after it was made.
    /// </summary>
    public class AccessToken
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }

        [JsonProperty("expires_in")]
        [JsonConverter(typeof(SecondToTimespanConverter))]
        public TimeSpan ExpiresIn { get; set; }

        [JsonIgnore]
        public DateTime CreateTime { get; set; } = SystemClock.Now;

        public bool IsExpired()
        {
            return SystemClock.Now >= CreateTime + ExpiresIn;
        }
    }
}
