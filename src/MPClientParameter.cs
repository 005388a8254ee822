/*
 * Holds one mini program's app ID and secret, plus a nullable token.
 */
namespace Sellaro.Weixin
{
    public class MPClientParameter
    {
        public string AppId { get; set; }

        public string Secret { get; set; }

        public string? Token { get; set; }
    }

}
