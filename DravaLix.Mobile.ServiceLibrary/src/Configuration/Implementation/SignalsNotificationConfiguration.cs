/*
 * Implements ISignalsNotificationConfiguration by reading PushNotificationSubscription from the
 * injected IConfiguration on each access. The constructor rejects a null configuration through
 * Guard.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Configuration.Implementation
{
    public class SignalsNotificationConfiguration : ISignalsNotificationConfiguration
    {
        #region Private properties.

        private readonly IConfiguration iConfiguration;

        #endregion

        #region Constructor.

        public SignalsNotificationConfiguration(IConfiguration iConfiguration)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
        }
        #endregion

        #region ISignalsNotificationConfiguration implementations.
        /// <summary>
        /// The key comes from nameof, so renaming this property also renames the setting it reads.
        /// </summary>
        public string PushNotificationSubscription => iConfiguration.GetValue<string>(nameof(PushNotificationSubscription));

        #endregion
    }
}
