/*
 * Three API result values, with SUCCESS at zero and therefore the default.
 */
namespace Sellaro.Weixin.Pay
{
	public enum WeixinApiResult
	{
		SUCCESS,

		ERROR,

		FAIL,
	}
}
