namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// SUCCESS is zero, so an unassigned ReturnCode reads as SUCCESS.
	/// </summary>
	public enum ReturnCode
	{
		/// <summary>
		/// 成功
		/// </summary>
		SUCCESS,

		/// <summary>
		/// 失败
		/// </summary>
		FAIL,
	}
}
