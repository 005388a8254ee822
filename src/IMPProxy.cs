namespace Sellaro.Weixin
{
    /// <summary>
    /// The proxy based at the official account host.
    /// </summary>
    public interface IMPProxy : IWeixinProxy
    {
    }
}
