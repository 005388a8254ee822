namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// Names mix casing styles, Cash beside NO_CASH. Name-based conversion yields them verbatim.
	/// </summary>
	public enum CouponType
	{
		Cash,
		NO_CASH,
	}
}
