/*
 * An empty base class for menu items that declares no members.
 */
namespace Sellaro.Weixin
{
    public class WeixinMenuItemBase
    { }
}
