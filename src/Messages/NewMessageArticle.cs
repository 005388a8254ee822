/*
 * Holds one article of a news reply and turns it into an item element with four children in a
 * fixed order: Title, Description, PicUrl, Url. NewsMessage gathers these items under its Articles
 * element.
 */
using System.Xml.Linq;

namespace Sellaro.Weixin.Messages
{
    public class NewMessageArticle
    {
        public NewMessageArticle()
        {

        }
        public NewMessageArticle(string title, string description, string picUrl, string url)
        {
            Title = title;
            Description = description;
            PicUrl = picUrl;
            Url = url;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public string PicUrl { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// A null property gives an empty child element rather than being left out.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("item",
                new XElement("Title", Title),
                new XElement("Description", Description),
                new XElement("PicUrl", PicUrl),
                new XElement("Url", Url)
                );
        }
    }
}
