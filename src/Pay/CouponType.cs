namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// Member names are the upper-case wire values, CASH beside NO_CASH. Name-based conversion yields them verbatim.
	/// </summary>
	public enum CouponType
	{
		CASH,
		NO_CASH,
	}
}
