/*
 * Backs IConfiguration with the Plugin.Settings store: GetValue reads the key as a string and
 * deserializes it to T through IConvert. The settings handle is static, set once in the static
 * constructor and shared by every instance. Any failure is logged with the key and rethrown.
 */
using System;
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Configuration.Abstractions.Standard.Exceptions;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace DravaLix.Mobile.ServiceLibrary.Configuration.Implementation
{
    public class MobileConfiguration : IConfiguration
    {
        #region Private properties.

        private readonly IConvert iConvert;
        private readonly ILogger iLogger;

        private static readonly ISettings iSettings;

        #endregion

        #region Constructor.

        static MobileConfiguration()
        {
            iSettings = Plugin.Settings.CrossSettings.Current;
        }

        public MobileConfiguration(IConvert iConvert, ILogger iLogger)
        {
            this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }
        #endregion

        #region IConfiguration implementations.

        public T GetValue<T>(string key)
        {
            Guard.ArgumentNotNullOrWhiteSpace(key, nameof(key));

            T result = default(T);

            try
            {
                // A null default makes an absent key come back as null, which is how a missing key
                // is told apart from a stored value.
                var configValue = iSettings.GetValueOrDefault(key, (string)null, (string)null);

                if (configValue != null)
                {
                    result = iConvert.DeserializeObject<T>(configValue);
                }
                else
                {
                    // This throw is caught just below, so a missing key is logged and rethrown the
                    // same way as a conversion error.
                    throw new ConfigKeyNotFoundException(key);
                }
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, "Error retrieving configuration value: " + key);
                throw ex;
            }

            return result;
        }

        #endregion
    }
}
