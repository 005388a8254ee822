/*
 * Abstract base for GET requests whose subclasses supply the request URI.
 */
namespace Sellaro.Weixin.Pay
{
    public abstract class HttpGetRequest<T>
    {
        public abstract string GetUri();                        
    }
}
