namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Currency codes with explicit values starting at 1, so default(FeeType) is not a valid
    /// currency.
    /// </summary>
    public enum FeeType
    {
        /// <summary>
        /// 人民币
        /// </summary>
        CNY = 1,
        /// <summary>
        /// 美元 
        /// </summary>
        USD = 2,
        /// <summary>
        /// 香港元
        /// </summary>
        HKD = 3
    }
}
