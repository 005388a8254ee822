namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// Names follow the service's upper-case codes. BIZERR_NEED_RETRY and TRADE_OVERDUE call for
	/// keeping the same order and refund numbers. ERROR and TRADE_OVERDUE point to the refund
	/// query.
	/// </summary>
	public enum RefundErrorCode
	{
		/// <summary>
		/// 请使用一笔退款请求的金额申请退款。
		/// </summary>
		REFUND_FEE_MISMATCH,

		/// <summary>
		/// 系统超时，请稍后再试。
		/// </summary>
		SYSTEMERROR,

		/// <summary>
		/// 请不要更换商户订单号重试。
		/// </summary>
		BIZERR_NEED_RETRY,

		/// <summary>
		/// 订单已经退款成功或退款处理中。请不要更换商户退款单号重新发起退款，可通过退款查询接口查询订单状态.
		/// </summary>
		TRADE_OVERDUE,

		/// <summary>
		/// 退款处理失败，请通过退款查询接口查询指定退款状态.
		/// </summary>
		ERROR,

		/// <summary>
		/// 请登录【微信支付商户平台 】-【交易保障】中的异常账户处理功能，检查用户账户是否正常。
		/// </summary>
		USER_ACCOUNT_ABNORMAL,

		/// <summary>
		/// 请求频率限制，请稍后再试.
		/// </summary>
		INVALID_REQ_TOO_MUCH,

		/// <summary>
		/// 余额不支持退款，请确认余额是否足够余额退款申请。
		/// </summary>
		NOTENOUGH,

		/// <summary>
		/// 订单号非法或向微信下单的请求中传入的微信订单号非法，请确认后再试.
		/// </summary>
		INVALID_TRANSACTIONID,

		/// <summary>
		/// 参数错误，请检查参数
		/// </summary>
		PARAM_ERROR,

		/// <summary>
		/// appid 参数不存在或未向微信申请过该appid，请确认后再试.
		/// </summary>
		APPID_NOT_EXIST,

		/// <summary>
		///商户号mch_id参数不存在或未向微信申请过该商户号,请确认后再试.
		/// </summary>
		MCHID_NOT_EXIST,

		/// <summary>
		/// 1)未使用post传递参数 2)上送参数xml格式异常
		/// </summary>
		REQUIRE_POST_METHOD,

		/// <summary>
		///1) 参数错误 2）项目使用新旧方式产生签名值 3）部分SDK进行编码转换导致（key+参数组拼接的字符串进行编码转化后md5，与微信后台产生的不一致）
		/// </summary>
		SIGNERROR,

		/// <summary>
		///POST数据不是xml格式
		/// </summary>
		XML_FORMAT_ERROR,
	}
}
