/*
 * Trade kinds numbered from 1, which ToXml writes by name as trade_type.
 */
using System.Xml.Serialization;

namespace Sellaro.Weixin.Pay
{
	public enum TradeType
	{
		JSAPI = 1,

		NATIVE,

		APP,

		MicroPay,

		MWEB,

	}
}
