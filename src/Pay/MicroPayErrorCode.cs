namespace Sellaro.Weixin.Pay
{
	/// <summary>
	/// PascalCase names, unlike the service's upper-case codes. SystemError, BankError and
	/// AuthCodeInvalid allow a retry with the same parameters or order number. OrderReversed and
	/// OutTradeNoUsed need a new order number. BankError also needs an order query to confirm the
	/// result.
	/// </summary>
	public enum MicroPayErrorCode
	{
		/// <summary>
		/// 微信系统错误。需用相同参数再次调用。
		/// </summary>
		SystemError,

		/// <summary>
		/// 输入参数格式非法，校验后台拒绝接受此请求
		/// </summary>
		ParamError,

		/// <summary>
		/// 订单已支付
		/// </summary>
		OrderPaid,

		/// <summary>
		/// 商户无权限，请商户开通被扫支付功能
		/// </summary>
		NoAuth,

		/// <summary>
		/// 用户付款码已过期，需提示用户重新出示，并重新掉收银接口进行支付
		/// </summary>
		AuthCodeexpire,

		/// <summary>
		/// 用户余额不足，需提示用户换其他方式进行支付或充值后再原单重试。
		/// </summary>
		NotEnough,

		/// <summary>
		/// 微信平台不支持用户使用的银行卡进行此交易。需提示用户换其他支付方式再原单支付
		/// </summary>
		NotSuportCard,

		/// <summary>
		/// 订单已关闭，请重新提交
		/// </summary>
		OrderClosed,

		/// <summary>
		///发起支付时订单已被未关闭，需要用新订单号重新发起支付
		/// </summary>
		OrderReversed,

		/// <summary>
		/// 银行系统异常。需用相同参数再次调用，调用结果以是否含有“错误代码”返回参数为准，若银行接口超时（错误码BANKERROR），必须调查询接口查单确认此单
		/// </summary>
		BankError,

		/// <summary>
		/// 用户正在支付中，请查单除非用户要求，不能立即撤销订单
		/// </summary>
		UserPaying,

		/// <summary>
		/// 授权码错误，需重新提示用户刷新授权码
		/// </summary>
		AuthCodeError,

		/// <summary>
		/// 这个错误是微信服务端数据不一致导致，所以暂时不用对用户提示，要重试或用户重新刷新授权，可使用相同订单号调刷卡支付API功能重试
		/// </summary>
		AuthCodeInvalid,

		/// <summary>
		/// 1) 未使用post传递参数;2) 上传参数为空.
		/// </summary>
		XmlFormatError,

		RequirePostMethod,

		/// <summary>
		/// 签名错误
		/// </summary>
		SignError,

		/// <summary>
		/// 必填字段不能为空
		/// </summary>
		LackParams,

		/// <summary>
		/// 编码格式错误
		/// </summary>
		NotUtf8,

		/// <summary>
		/// 订单付款失败,
		///原因是“商家code收款金额>=200元，请走人脸” 和 “二维码有出资码规则引起，请商户检查.”
		///原因是“stor_pay_swipe_card failure」请提示用户更换二维码重新扫描 如果下多次引起，请商户反馈wxpayapi@tencent.com ,帮助用户解决卡劵包问题.
		///错误展示信息：暂时不支持…..，请提示用户换其他支付方式再原单支付。
		/// </summary>
		BuyerMismatch,

		/// <summary>
		/// 提交的appid不存在
		/// </summary>
		AppidNotExist,

		/// <summary>
		/// 提交的商户号mch_id不存在
		/// </summary>
		MchidNotExist,

		/// <summary>
		/// 订单已使用，请重新下单
		/// </summary>
		OutTradeNoUsed,

		/// <summary>
		/// 提交的appid与商户号mch_id不匹配
		/// </summary>
		AppidMchidNotMatch,
	}
}
