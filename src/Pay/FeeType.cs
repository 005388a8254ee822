/*
 * Currency codes numbered from 1, so a default value of zero matches no member.
 */
namespace Sellaro.Weixin.Pay
{
	public enum FeeType
	{
		CNY = 1,
		USD = 2,
		HKD = 3,
	}
}
