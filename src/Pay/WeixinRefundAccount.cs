/*
 * Refund fund sources, with unsettled funds at zero and therefore the default.
 */
namespace Sellaro.Weixin.Pay
{
	public enum WeixinRefundAccount
	{
		RefundSourceUnsettledFunds,

		RefundSourceRechargeFunds,
	}
}
