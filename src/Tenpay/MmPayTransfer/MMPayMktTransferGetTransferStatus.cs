using Sellaro.Weixin.Utility;

namespace Sellaro.Weixin.Tenpay.MmPayTransfer
{
    /// <summary>
    /// Status of a single transfer; PROCESSING is not final.
    /// </summary>
    public enum MMPayMktTransferGetTransferStatus
    {
        /// <summary>        
        /// 转账成功
        /// </summary>
        SUCCESS,
        /// <summary>
        /// 转账失败
        /// </summary>
        FAILED,
        /// <summary>
        /// 转账处理中，转账结果尚未明确，如一直处于此状态，请联系微信支付平台核实人工处理。
        /// </summary>
        PROCESSING  
    }
}
