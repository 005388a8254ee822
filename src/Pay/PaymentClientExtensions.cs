using Sellaro.Utility;
using System.Threading.Tasks;

namespace Sellaro.Weixin.Pay
{
    /// <summary>
    /// Thin wrappers over TenpayClient.PostAsync: the request type supplies the endpoint URL and
    /// must implement IXmlSerializableObject, or PostAsync throws.
    /// </summary>
    public static class PaymentClientExtensions
    {
        public static async Task<OrderQueryResponse> OrderQueryAsync(this TenpayClient tenpayClient, OrderQueryRequest orderQuery)
        {          
            return await tenpayClient.PostAsync<OrderQueryRequest, OrderQueryResponse>(orderQuery).AnyContext();
        }


        public static async Task<UnifiedOrderResponse> UnifiedOrderAsync(this TenpayClient tenpayClient, UnifiedOrderRequest order)
        {           
            return await tenpayClient.PostAsync<UnifiedOrderRequest, UnifiedOrderResponse>(order);
        }
    }
}
