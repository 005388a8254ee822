/*
 * Parses the reply to an add-submerchant request in two stages. The return code and message are
 * always read. The business result, the new submerchant id and the error fields are read only when
 * the return code is SUCCESS.
 */
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Submerchant
{
    public class AddInsititutionSubResponse : IXmlDeserializableObject, ISingable
    {
        public void FromXml(XElement data)
        {
            // FAIL is passed both as the lookup fallback and as the enum fallback.
            ReturnCode = XmlUtility.Element(data, "return_code", Weixin.ReturnCode.FAIL.ToString()).ToEnum(true, Weixin.ReturnCode.FAIL);
            ReturnMessage = XmlUtility.Element(data, "return_msg", "");
            // When the return code is not SUCCESS, the remaining properties keep their defaults:
            // null strings, and zero values for the enums.
            if (ReturnCode == ReturnCode.SUCCESS)
            {
                ServiceResult = XmlUtility.Element(data, "result_code", ServiceResult.Fail.ToString()).ToEnum(true, ServiceResult.Fail);
                SubMerchantId = XmlUtility.Element(data, "sub_mch_id", "");
                ErrorCode = XmlUtility.Element(data, "err_code", AddInsititutionSubResponseErrorCode.InvalidRequest.ToString()).ToEnum(true, AddInsititutionSubResponseErrorCode.InvalidRequest);
                ErrorCodeDes = XmlUtility.Element(data, "err_code_des", "");
            }
        }
        public string ErrorCodeDes { get; set; }
        public AddInsititutionSubResponseErrorCode ErrorCode { get; set; }
        public string SubMerchantId { get; set; }

        public ServiceResult ServiceResult { get; set; }
        public string ReturnMessage { get; set; }

        public ReturnCode ReturnCode { get; set; }
    }
}
