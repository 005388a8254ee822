/*
 * Adds order-query and unified-order calls to TenpayClient. Each one hands its request to the
 * generic PostAsync, which takes the URL from the request, signs the request's XML with the
 * merchant key and posts it through the proxy with no certificate.
 */
using Sellaro.Utility;
using Sellaro.Weixin.Tenpay.Pay;
using System.Threading.Tasks;

namespace Sellaro.Weixin.Pay
{
    public static class PaymentClientExtensions
    {
        public static async Task<PayOrderQueryResponse> OrderQueryAsync(this TenpayClient tenpayClient, PayOrderQueryRequest orderQuery)
        {          
            return await tenpayClient.PostAsync<PayOrderQueryRequest, PayOrderQueryResponse>(orderQuery).AnyContext();
        }


        public static async Task<PayUnifiedOrderResponse> UnifiedOrderAsync(this TenpayClient tenpayClient, UnifiedOrderRequest order)
        {           
            return await tenpayClient.PostAsync<UnifiedOrderRequest, PayUnifiedOrderResponse>(order);
        }
    }
}
