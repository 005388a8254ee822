/*
 * Contract for requests that expose a settable application id and a target URL.
 */
namespace Sellaro.Weixin
{
    public interface IPostRequest<out T>
    {
        string AppId { get; set; }

        string GetRequestUrl();
    }
}
