namespace Sellaro.Utility
{
    /// <summary>
    /// Text forms of a time. Compact, SingleText and ShortDateTime are the 14 digits yyyyMMddHHmmss
    /// that the payment platform sends; Iso8601 is ISO 8601.
    /// </summary>
    public enum DateTimeFormat
    {
        Compact,
        SingleText,
        ShortDateTime,
        Iso8601
    }
}
