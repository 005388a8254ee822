namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// 微信退款方式
	/// </summary>
	public enum WeixinRefundType
	{
		/// <summary>
		/// The only member, and also the default value zero.
		/// </summary>
		Original,
	}
}
