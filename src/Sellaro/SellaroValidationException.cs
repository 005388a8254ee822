using System;

namespace Sellaro
{
    /// <summary>
    /// Thrown when a reply or a request fails a check, such as a bad sign or a platform error.
    /// </summary>
    public class SellaroValidationException : Exception
    {
        public SellaroValidationException(string message) : base(message)
        {
        }
    }
}
