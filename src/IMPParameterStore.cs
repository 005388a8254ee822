/*
 * Declares an async lookup that resolves a mini program app ID to its client parameters.
 */
using System.Threading.Tasks;

namespace Sellaro.Weixin
{
    /// <summary>
    /// 根据小程序ID获取信息
    /// </summary>
    public interface IMPParameterStore
    {
        Task<MPClientParameter> Get(string weixinMpAppId);
    }
}
