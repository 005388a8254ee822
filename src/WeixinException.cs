/*
 * An exception that carries a numeric error code in Code beside its message.
 */
using System;

namespace Sellaro.Weixin
{
    public class WeixinException : System.Exception
    {
        public int Code { get; set; }
        public WeixinException(int code, string message) : base(message)
        {
            this.Code = code;
        }
    }
}
