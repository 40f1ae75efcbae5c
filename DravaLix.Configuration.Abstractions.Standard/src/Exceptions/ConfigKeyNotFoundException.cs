/*
 * Exception signalling that a requested configuration key is missing.
 */
using System;

namespace DravaLix.Configuration.Abstractions.Standard.Exceptions
{
    [Serializable]
    public class ConfigKeyNotFoundException : Exception
    {        
        /// <summary>
        /// A null key leaves an empty gap in the message.
        /// </summary>
        public ConfigKeyNotFoundException(string key): base(String.Format("The key: {0} not found", key))
        {
        }        
    }
}
