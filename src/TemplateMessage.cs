/*
 * Shapes the JSON for sending a template message and for reading its reply, with property names
 * fixed by JsonProperty attributes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Sellaro.Weixin
{
    /// <summary>
    /// One template field: its text and display colour, written under the field's name in Data.
    /// </summary>
    public class TemplateMessageParam
    {
        /// <summary>
        /// 值
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        [JsonProperty("color")]
        public string Color { get; set; }
    }

    /// <summary>
    /// The request body holds the recipient, the template, an optional link or mini program, and
    /// the field values keyed by template field name. Data starts as an empty dictionary, so
    /// callers can add entries without creating it.
    /// </summary>
    public class TemplateMessageRequest
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty("touser")]
        public string OpenId { get; set; }

        [JsonProperty("template_id")]
        public string TemplateId { get; set; }

        /// <summary>
        /// 点击消息链接
        /// </summary>
        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("miniprogram")]
        public MiniProgramJump MiniProgram { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public Dictionary<string, TemplateMessageParam> Data { get; set; } = new Dictionary<string, TemplateMessageParam>();
    }

    /// <summary>
    /// The mini program that the template message opens.
    /// </summary>
    public class MiniProgramJump
    {
        [JsonProperty("appid")]
        public string AppId { get; set; }

        [JsonProperty("pagepath")]
        public string PagePath { get; set; }
    }

    /// <summary>
    /// The reply to a send, with msgid read as a 64-bit number.
    /// </summary>
    public class TemplateMessageSendRespose
    {
        /// <summary>
        /// 消息Id
        /// </summary>
        [JsonProperty("msgid")]
        public long MsgId { get; set; }
    }
}
