/*
 * Contract that builds per-application clients; the token client also takes a secret.
 */
namespace Sellaro.Weixin
{
    public interface IMPClientFactory
    {
        MPClient CreateMPClient(string appId);

        MPTokenClient CreateMPTokenClient(string appId, string secret);
    }
}
