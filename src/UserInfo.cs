/*
 * Holds a user's profile read from JSON, with each property bound to its field name by
 * JsonProperty. Fields missing from the JSON keep their defaults: 0 for numbers, and null for
 * strings and TagIdList.
 */
using Sellaro.Weixin.JsonConverters;
using Newtonsoft.Json;
using System;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Subscribe, Sex, GroupId and QRScene are plain ints, so a missing field and a real 0 look the
    /// same. SubscribeTime goes through SecondEpochConverter, and SubscribeScene is read into the
    /// SubscribeScene type.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 表示是否关注
        /// </summary>
        [JsonProperty("subscribe")]
        public int Subscribe { get; set; }

        /// <summary>
        /// 用户的唯一标识
        /// </summary>
        [JsonProperty("openid")]
        public string OpenId { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        [JsonProperty("nickname")]
        public string Nickname { get; set; }
        /// <summary>
        /// 用户性别 0：未知，1：男，2：女
        /// </summary>
        [JsonProperty("sex")]
        public int Sex { get; set; }


        /// <summary>
        /// City, Country and Province are kept as the text sent, with no lookup or validation.
        /// </summary>
        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("province")]
        public string Province { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        /// <summary>
        /// HeadimgUrl is stored as a plain string, not a Uri, so an empty value loads without
        /// error.
        /// </summary>
        [JsonProperty("headimgurl")]
        public string HeadimgUrl { get; set; }

        /// <summary>
        /// 用户关注时间，为时间戳
        /// </summary>
        [JsonProperty("subscribe_time")]
        [JsonConverter(typeof(SecondEpochConverter))]
        public DateTime SubscribeTime { get; set; }

        /// <summary>
        /// Unionid stays null when the reply has no unionid field.
        /// </summary>
        [JsonProperty("unionid")]
        public string Unionid { get; set; }
        /// <summary>
        /// 公众号运营者对粉丝的备注，公众号运营者可在微信公众平台用户管理界面对粉丝添加备注
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 用户所在的分组ID（兼容旧的用户分组接口）
        /// </summary>
        [JsonProperty("groupid")]
        public int GroupId { get; set; }

        /// <summary>
        /// 用户被打上的标签ID列表
        /// </summary>
        [JsonProperty("tagid_list")]
        public int[] TagIdList { get; set; }

        /// <summary>
        /// 返回用户关注的渠道来源
        /// </summary>
        [JsonProperty("subscribe_scene")]
        public SubscribeScene SubscribeScene { get; set; }
        /// <summary>
        /// 二维码扫码场景（开发者自定义）
        /// </summary>
        [JsonProperty("qr_scene")]
        public int QRScene { get; set; }

        /// <summary>
        /// 二维码扫码场景描述（开发者自定义）
        /// </summary>
        [JsonProperty("qr_scene_str")]
        public string QRSceneStr { get; set; }
    }
}
