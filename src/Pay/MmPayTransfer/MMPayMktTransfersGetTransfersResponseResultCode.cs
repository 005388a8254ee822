namespace Sellaro.Weixin.Pay.MmPayTransfer
{
	/// <summary>
	/// Result codes of the transfer query. Names keep the service's upper-case spelling instead of
	/// C# casing.
	/// </summary>
	public enum MMPayMktTransfersGetTransfersResponseResultCode
	{/// <summary>
	 /// 成功
	 /// </summary>
		SUCCESS,

		/// <summary>
		/// 转账请求无CA权限
		/// </summary>
		CA_ERROR,

		/// <summary>
		/// 签名错误
		/// </summary>
		SIGN_ERROR,

		/// <summary>
		/// 请求频率限制
		/// </summary>
		FREQ_LIMIT,

		/// <summary>
		/// 请求的参数格式错误
		/// </summary>
		XML_ERROR,

		/// <summary>
		/// 参数错误
		/// </summary>
		PARAM_ERROR,

		/// <summary>
		/// 系统错误
		/// </summary>
		SYSTEMERROR,

		/// <summary>
		/// 企业付款单不存在
		/// </summary>
		NOT_FOUND,
	}


}
