/*
 * An exception that carries only a message and adds nothing else.
 */
using System;

namespace DravaLix.Mobile.Framework.Exceptions
{
    public class ViewNotFoundException : Exception
    {
        public ViewNotFoundException(string message) : base(message)
        {
        }
    }
}
