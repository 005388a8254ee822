/*
 * Contract for objects that fill their own state from a WeixinData value.
 */
namespace Sellaro.Weixin
{
    public interface IDeseriableWeixinObject
    {
        void DeserializeObject(WeixinData data);
    }
}
