namespace Sellaro.Weixin.Tenpay
{
    /// <summary>
    /// The proxy based at the merchant payment host.
    /// </summary>
    public interface ITenpayProxy : IWeixinProxy
    {
    }
}
