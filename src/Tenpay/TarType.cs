namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// Compression choice for bill downloads; Gzip is the only member.
    /// </summary>
    public enum TarType
    {
        /// <summary>
        /// GZIP--返回格式为.gzip的压缩包账单 
        /// </summary>
        Gzip
    }
}
