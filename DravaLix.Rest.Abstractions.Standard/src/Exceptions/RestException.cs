/*
 * Exception type that RestResponseExtensions.ToException builds from a failed response; it offers
 * the three usual constructors and is Serializable.
 */
using System;

namespace DravaLix.Rest.Abstractions.Standard.Exceptions
{
    [Serializable]
    public class RestException : Exception
    {
        public RestException()
        {
        }

        public RestException(string message) : base(message)
        {
        }

        public RestException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
