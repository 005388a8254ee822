using System;

namespace Sellaro
{
    /// <summary>
    /// The clock that messages and replies read their current time from.
    /// </summary>
    public static class SystemClock
    {
        public static DateTime Now => DateTime.Now;
    }
}
