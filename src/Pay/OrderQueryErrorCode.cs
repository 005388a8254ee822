namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// OrderNotExist is value zero, so an unassigned field reads as it.
	/// </summary>
	public enum OrderQueryErrorCode
	{
		/// <summary>
		/// 订单不存在
		/// </summary>
		OrderNotExist,

		/// <summary>
		/// 系统错误
		/// </summary>
		SystemError,
	}
}
