namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Result of an order call; ERROR means keep polling, not a final failure.
    /// </summary>
    public enum WeixinApiResult
    {
        SUCCESS,
        /// <summary>
        /// 下单接口中返回，需要继续轮询状态
        /// 等返回SUCCESS指令才真正成功跳到下一步
        /// </summary>
        ERROR,
        /// <summary>
        /// 其余所有情况都为失败，统一跳回支付页面提示重试
        /// 也可继续轮询，但建议不超过1分钟
        /// </summary>
        FAIL
    }
}
