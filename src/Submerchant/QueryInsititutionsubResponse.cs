/*
 * Parses the submerchant query reply. Once the return code is checked, the reply's flat list of
 * numbered elements is folded into Submerchant objects. The total element says how many entries
 * there are, and entry i is read from elements whose names end in _i. Fields are filled only when
 * the return code is SUCCESS, and the error code is typed by the add-submerchant error enum.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Submerchant
{
    public class QueryInsititutionsubResponse : IXmlDeserializableObject, ISingable
    {
        /// <summary>
        /// Number of entries the reply reports; it also bounds the loop that builds Submerchants.
        /// </summary>
        public int total { get; set; }
        public void FromXml(XElement data)
        {
            ReturnCode = XmlUtility.Element(data, "return_code", Weixin.ReturnCode.FAIL.ToString()).ToEnum(true, Weixin.ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg", "");
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                ServiceResult = XmlUtility.Element(data, "result_code", ServiceResult.Fail.ToString()).ToEnum(true, ServiceResult.Fail);
                // total drives the loop below; a value of 0 or less adds no entries.
                total = XmlUtility.Element(data, "total", "").ToInt32();
                ErrorCode = XmlUtility.Element(data, "err_code", AddInsititutionSubResponseErrorCode.InvalidRequest.ToString()).ToEnum(true, AddInsititutionSubResponseErrorCode.InvalidRequest);
                ErrorCodeDes = XmlUtility.Element(data, "err_code_des", "");
                // Indexing starts at 1, so with total 2 the loop reads sub_mch_id_1 and
                // sub_mch_id_2 and adds two entries. Entries are appended to the existing list, so
                // parsing into the same instance twice keeps the earlier entries.
                for (var i = 1; i <= total; ++i)
                {
                    // Text fields are read with an empty-string fallback, and the category with
                    // OtherTradeIndustry as its fallback.
                    Submerchants.Add(new Submerchant()
                    {
                        SubMerchantId = XmlUtility.Element(data, $"sub_mch_id_{i}", ""),
                        MerchantName = XmlUtility.Element(data, $"merchant_name_{i}", ""),
                        MrechantShortname = XmlUtility.Element(data, $"merchant_shortname_{i}", ""),
                        OfficePhone = XmlUtility.Element(data, $"office_phone_{i}", ""),
                        ContactName = XmlUtility.Element(data, $"contact_name_{i}", ""),
                        ContactPhone = XmlUtility.Element(data, $"contact_phone_{i}", ""),
                        ContactEmail = XmlUtility.Element(data, $"contact_email_{i}", ""),
                        BusinessCategory= XmlUtility.Element(data, $"business_category_{i}", SubmerchantBusinessCategory.OtherTradeIndustry.ToString()).ToEnum(true, SubmerchantBusinessCategory.OtherTradeIndustry),
                        MerchantRemark = XmlUtility.Element(data, $"merchant_remark_{i}", ""),
                        Website = XmlUtility.Element(data, $"website_{i}", ""),
                        MerchantIntroduction = XmlUtility.Element(data, $"merchant_introduction_{i}", ""),
                    });
                }
            }
        }
        public List<Submerchant> Submerchants { get; set; } = new List<Submerchant>();
        public string ErrorCodeDes { get; set; }
        public AddInsititutionSubResponseErrorCode ErrorCode { get; set; }
        public ServiceResult ServiceResult { get; set; }
        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// One entry of the reply, holding the same details that the add request sends.
        /// </summary>
        public class Submerchant
        {
            public string SubMerchantId { get; set; }

            public string MerchantName { get; set; }

            public string MrechantShortname { get; set; }

            public string OfficePhone { get; set; }

            public string ContactEmail { get; set; }

            public string ContactName { get; set; }

            public string ContactPhone { get; set; }

            public string MerchantRemark { get; set; }

            public SubmerchantBusinessCategory BusinessCategory { get; set; }

            public string Website { get; set; }

            public string MerchantIntroduction { get; set; }
        }
    }
}
