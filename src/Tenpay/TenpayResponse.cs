/*
 * Base for the replies parsed from the payment XML. FromXml reads the shared status fields and
 * hands the rest to the subclass's OnFromXml only when both status codes report success.
 * ValidateResult turns a failed reply into a SellaroValidationException.
 */
using System.Xml.Linq;
using Sellaro.Utility;
using Sellaro.Xml;

namespace Sellaro.Weixin.Tenpay
{
    public abstract class TenpayResponse : IXmlDeserializableObject
    {
        protected abstract void OnFromXml(XElement data);
        public string ReturnMessage { get; set; }
        public ReturnCode ReturnCode { get; set; }
        public string ErrCode { get; set; }
        public string ResultCode { get; set; }
        public string ErrCodeDes { get; set; }

        public void ValidateResult()
        {
            if (!IsReturnCodeSuccess() || !IsResultCodeSuccess())
            {
                // err_code_des is preferred, but it is read only when return_code succeeded, so a
                // failure at the return_code level reports return_msg.
                if (!string.IsNullOrWhiteSpace(ErrCodeDes))
                    throw new SellaroValidationException(ErrCodeDes);
                throw new SellaroValidationException(ReturnMessage);
            }
        }
        
        public void FromXml(XElement data)
        {
            // A missing or unrecognized return_code counts as FAIL, which leaves ResultCode,
            // ErrCode and ErrCodeDes unset.
            ReturnCode = data.Element("return_code", ReturnCode.FAIL.ToString()).ToEnum(true, ReturnCode.FAIL);
            ReturnMessage = data.Element("return_msg","");
            if (IsReturnCodeSuccess())
            {
                // A missing result_code defaults to unknow, which IsResultCodeSuccess treats as
                // failure.
                ResultCode = data.Element("result_code", "unknow");
                ErrCode = data.Element("err_code","");
                ErrCodeDes = data.Element("err_code_des","");
            }

            if (IsResultCodeSuccess() && IsReturnCodeSuccess())
            {
                OnFromXml(data);
            }
        }

        public bool IsReturnCodeSuccess()
        {
            return ReturnCode == ReturnCode.SUCCESS;
        }

        public bool IsResultCodeSuccess()
        {
            // Exact, case-sensitive comparison with SUCCESS.
            return ResultCode == "SUCCESS";
        }
    }
}
