namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Payment-side return code, kept apart from Sellaro.Weixin.ReturnCode.
    /// </summary>
    public enum ReturnCode
    {
        SUCCESS,
        FAIL
    }
}
