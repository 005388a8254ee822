namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// All is value zero, so it is the default filter.
	/// </summary>
	public enum ExternalBillType
	{
		/// <summary>
		/// 所有
		/// </summary>
		All,

		/// <summary>
		/// 支付成功
		/// </summary>
		Success,

		/// <summary>
		/// 退款
		/// </summary>
		Refund,

		/// <summary>
		/// 充值退款
		/// </summary>
		RechargeRefund,
	}
}
