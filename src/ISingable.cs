namespace Sellaro.Weixin
{
    /// <summary>
    /// Marks a payment object whose sign is checked when it is read.
    /// </summary>
    public interface ISingable
    {
    }
}
