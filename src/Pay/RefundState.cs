namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// 退款状态
	/// </summary>
	public enum RefundState
	{
		/// <summary>
		/// 退款成功.
		/// </summary>
		Success,

		/// <summary>
		/// 退款关闭.
		/// </summary>
		Refundclose,

		/// <summary>
		/// 退款处理中，请稍后再查
		/// </summary>
		Processing,
	}
}
