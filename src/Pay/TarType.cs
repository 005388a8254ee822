/*
 * A single compression member, Gzip, which is therefore also the default value.
 */
namespace Sellaro.Weixin.Pay
{
	public enum TarType
	{
		Gzip,
	}
}
