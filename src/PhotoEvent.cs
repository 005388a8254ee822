using Sellaro.Xml;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Adds no members; the type itself identifies the event kind.
    /// </summary>
    public class PhotoEventMessage : PhotoEventMessageBase
    { }

    public class PhotoAlbumEventMessage : PhotoEventMessageBase
    { }

    public class PhotoMessageInfo
    {
        /// <summary>
        /// 发送的图片信息MD5 值，开发者若需要，可用于验证接收到图片
        /// </summary>
        public string Md5 { get; set; }
    }
}
