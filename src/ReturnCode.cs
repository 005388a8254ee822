namespace Sellaro.Weixin
{
    /// <summary>
    /// Communication-level result; the names match the wire values exactly.
    /// </summary>
    public enum ReturnCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        SUCCESS,
        /// <summary>
        /// 失败
        /// </summary>
        FAIL
    }
}
