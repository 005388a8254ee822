using System;

namespace Sellaro.Utility
{
    public static class ByteArrayHelper
    {
        /// <summary>
        /// Lower-case hex, two digits a byte.
        /// </summary>
        public static string ToHexString(this byte[] bytes)
        {
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }
    }
}
