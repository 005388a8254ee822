namespace Sellaro.Security
{
    /// <summary>
    /// Sign type names, as the sign_type field carries them.
    /// </summary>
    public static class SignType
    {
        public const string HmacSha256 = "HMAC-SHA256";
    }
}
