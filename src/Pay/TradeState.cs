namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// Success is value zero, so an unassigned field reads as paid. NotPay and UserPaying are not
	/// final states.
	/// </summary>
	public enum TradeState
	{
		/// <summary>
		/// 支付成功
		/// </summary>
		Success,

		/// <summary>
		/// 转入退款
		/// </summary>
		Refund,

		/// <summary>
		/// 未支付
		/// </summary>
		NotPay,

		/// <summary>
		/// 已关闭
		/// </summary>
		Closed,

		/// <summary>
		/// 已撤销（刷卡支付）
		/// </summary>
		Revoked,

		/// <summary>
		/// 用户支付中
		/// </summary>
		UserPaying,

		/// <summary>
		/// 支付失败(其他原因，如银行返回失败)
		/// </summary>
		PayError,
	}
}
