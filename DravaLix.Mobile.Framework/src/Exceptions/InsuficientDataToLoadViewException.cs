/*
 * An exception that carries only a message and adds nothing to Exception.
 */
using System;

namespace DravaLix.Mobile.Framework.Exceptions
{
    public class InsuficientDataToLoadViewException : Exception
    {
        public InsuficientDataToLoadViewException(string message) : base(message)
        {
        }
    }
}
