using Sellaro.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Sellaro.Weixin
{
    /// <summary>
    /// Adds no members; the type itself identifies the event kind.
    /// </summary>
    public class PhotoEventMessage : PhotoEventMessageBase
    { }

    public class PhotoAlbumEventMessage : PhotoEventMessageBase
    { }

    /// <summary>
    /// A photo event: the common fields, as in ScanEventMessage, and the pictures sent.
    /// </summary>
    public abstract class PhotoEventMessageBase : IRequestMessage
    {
        public string ToUserName { get; set; }

        public string FromUserName { get; set; }

        public DateTime CreateTime { get; set; }

        public string EventKey { get; set; }

        /// <summary>
        /// From SendPicsInfo/PicList/item/PicMd5Sum.
        /// </summary>
        public List<PhotoMessageInfo> PicList { get; set; } = new List<PhotoMessageInfo>();

        public void FromXml(XElement element)
        {
            this.ToUserName = (string)element.Element("ToUserName");
            this.FromUserName = (string)element.Element("FromUserName");
            // Unix seconds, shifted to the server's local time as in ScanEventMessage.
            this.CreateTime = DateTime.UnixEpoch.AddSeconds((int)element.Element("CreateTime")).ToLocalTime();
            this.EventKey = (string)element.Element("EventKey");
            this.PicList = element.Elements("SendPicsInfo").Elements("PicList").Elements("item")
                .Select(x => new PhotoMessageInfo { Md5 = (string)x.Element("PicMd5Sum") }).ToList();
        }
    }

    public class PhotoMessageInfo
    {
        /// <summary>
        /// 发送的图片信息MD5 值，开发者若需要，可用于验证接收到图片
        /// </summary>
        public string Md5 { get; set; }
    }
}
