/*
 * Collects the details of a submerchant to be added and writes them as a flat xml element whose
 * snake_case children come in a fixed order. Its field names match the per-entry fields that
 * QueryInsititutionsubResponse reads back, apart from the numeric suffix those entries carry.
 */
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Submerchant
{
    public class AddInsititutionSubRequest : IXmlSerializableObject, ISingable
    {
        public string AppId { get; set; }
        public string MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string MerchantShortname { get; set; }
        public string OfficeTelephoneNo { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }

        public string ContactEmail { get; set; }

        public SubmerchantBusinessCategory BusinessCategory { get; set; }

        public string MerchantRemark { get; set; }


        public string MerchantIntroduction { get; set; }

        public string Website { get; set; }


        /// <summary>
        /// Unset string properties produce empty elements rather than missing ones. The category is
        /// cast to int, so the element carries the enum's numeric value rather than its name. The
        /// query reply reads business_category back by converting it into the same enum.
        /// </summary>
        public XElement ToXml()
        {
            return new XElement("xml",
                new XElement("app_id", AppId),
                new XElement("mch_id", MerchantId),
                new XElement("merchant_name", MerchantName),
                new XElement("merchant_shortname", MerchantShortname),
                new XElement("office_phone", OfficeTelephoneNo),
                new XElement("contact_name", ContactName),
                new XElement("contact_phone", ContactPhone),
                new XElement("contact_email", ContactEmail),
                new XElement("business_category", (int)BusinessCategory),
                new XElement("merchant_remark", MerchantRemark),
                new XElement("merchant_introduction", MerchantIntroduction),
                new XElement("website", Website)
            );
        }
    }
}
