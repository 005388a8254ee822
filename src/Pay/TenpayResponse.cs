/*
 * Base for replies that read their common status fields here and leave the rest to a subclass
 * hook. The hook runs only when both the return code and the result code report success.
 */
using System.Xml;
using System.Xml.Linq;
using Sellaro.Utility;

namespace Sellaro.Weixin.Pay
{
    public abstract class TenpayResponse:Sellaro.Xml.IXmlDeserializableObject
    {

        /// <summary>
        /// Subclasses fill their own fields here. It is not called for failed replies, so those
        /// fields keep their defaults.
        /// </summary>
        protected abstract void OnFromXml(XElement data);

     

        /// <summary>
        /// 返回消息
        /// </summary>
        public string ReturnMessage { get; set; }

        /// <summary>
        /// 业务返回码
        /// </summary>
        public ReturnCode ReturnCode { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrCode { get; set; }
        /// <summary>
        /// 调用结果
        /// </summary>
        public string ResultCode { get; set; }

        /// <summary>
        /// 错误代码描述
        /// </summary>
        public string ErrCodeDes { get; set; }

        public void FromXml(XElement data) {
            ReturnCode = data.Element("return_code", ReturnCode.FAIL.ToString()).ToEnum<ReturnCode>(true, ReturnCode.FAIL);
            ReturnMessage = (string)data.Element("return_msg");
            if (IsReturnCodeSuccess()) {
                // A missing result_code becomes "unknow", which IsResultCodeSuccess treats as
                // failure.
                ResultCode = data.Element("result_code", "unknow");
                ErrCode = (string)data.Element("err_code");
                ErrCodeDes = (string)data.Element("err_code_des");
            }

            if (IsResultCodeSuccess() && IsReturnCodeSuccess()) {
                OnFromXml(data);
            }

        }
        /// <summary>
        /// 返回消息是否成功
        /// </summary>
        /// <returns></returns>
        public bool IsReturnCodeSuccess() {
            return ReturnCode == ReturnCode.SUCCESS;
        }
        /// <summary>
        /// 调用结果是否成功
        /// </summary>
        /// <returns></returns>
        public bool IsResultCodeSuccess() {
            // This is an exact, case-sensitive match, so "success" in lower case counts as
            // failure.
            return ResultCode == "SUCCESS";
        }
    }
}
