/*
 * Two OAuth modes as named constants: Base and UserInfo.
 */
namespace Sellaro.Weixin
{
    public enum WeiXinOAuthType
    {
        Base,
        UserInfo
    }
}
