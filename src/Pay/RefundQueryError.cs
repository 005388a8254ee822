namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// Success is value zero, so an unassigned field reads as success. Casing is mixed, with
	/// Success and SignError next to SYSTEMERROR.
	/// </summary>
	public enum RefundQueryError
	{
		/// <summary>
		/// 请求正常
		/// </summary>
		Success,

		/// <summary>
		/// 系统超时，请稍后再试。
		/// </summary>
		SYSTEMERROR,

		/// <summary>
		/// 微信退款单号不存在，请确认退款申请接口是否调用成功。
		/// </summary>
		REFUNDNOTEXIST,

		/// <summary>
		/// 微信订单号非法，请确认后再试.
		/// </summary>
		INVALID_TRANSACTIONID,

		/// <summary>
		/// 参数错误，请检查参数
		/// </summary>
		PARAMERROR,

		/// <summary>
		/// appid参数不存在或未向微信申请过该appid，请确认后再试.
		/// </summary>
		APPID_NOT_EXIST,

		/// <summary>
		/// 商户号mch_id参数不存在或未向微信申请过该商户号，请确认后再试.
		/// </summary>
		MCHID_NOT_EXIST,

		/// <summary>
		/// 1) 未使用post传递参数 2) post输入参数不是xml格式
		/// </summary>
		REQUIRE_POST_METHOD,

		/// <summary>
		/// 签名错误
		/// </summary>
		SignError,

		/// <summary>
		/// 上传的数据不是xml格式.
		/// </summary>
		XML_FORMAT_ERROR,
	}
}
