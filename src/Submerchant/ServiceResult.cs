/*
 * Two-value outcome for submerchant operations: Success or Fail.
 */
namespace Sellaro.Weixin.Submerchant
{
    public enum ServiceResult
    {
        Success,
        Fail
    }
}
