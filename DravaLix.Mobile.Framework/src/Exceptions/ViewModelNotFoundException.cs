/*
 * An exception that carries only a message and adds nothing else.
 */
using System;

namespace DravaLix.Mobile.Framework.Exceptions
{
    public class ViewModelNotFoundException : Exception
    {
        public ViewModelNotFoundException(string message) : base(message)
        {
        }
    }
}
