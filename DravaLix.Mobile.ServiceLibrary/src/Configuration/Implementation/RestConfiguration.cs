/*
 * Implements IRestConfiguration by forwarding each property to the injected IConfiguration, with
 * the property name as the key and the property type (string, Guid or int) as the target. No value
 * is cached, so each access is a fresh lookup, and a missing or unconvertible key fails at the
 * point of use.
 */
using System;
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Configuration.Implementation
{
    public class RestConfiguration : IRestConfiguration
    {
        #region Private properties.

        private readonly IConfiguration iConfiguration;

        #endregion

        #region Constructor.

        public RestConfiguration(IConfiguration iConfiguration)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
        }
        #endregion

        #region IRestConfiguration impelmentations.

        public string MobileGatewayBaseUrl => iConfiguration.GetValue<string>(nameof(MobileGatewayBaseUrl));

        public string AuthTokenKey => iConfiguration.GetValue<string>(nameof(AuthTokenKey));

        /// <summary>
        /// With MobileConfiguration, a stored value that cannot convert to Guid is logged and the
        /// exception rethrown to the caller.
        /// </summary>
        public Guid TeletraderProviderId => iConfiguration.GetValue<Guid>(nameof(TeletraderProviderId));

        public string PushServerUrl => iConfiguration.GetValue<string>(nameof(PushServerUrl));

        public string PostProxy => iConfiguration.GetValue<string>(nameof(PostProxy));

        public string PostPushEvent => iConfiguration.GetValue<string>(nameof(PostPushEvent));

        public string CalendarProxy => iConfiguration.GetValue<string>(nameof(CalendarProxy));

        public string CalendarPushEvent => iConfiguration.GetValue<string>(nameof(CalendarPushEvent));

        public int MaxRestRetry => iConfiguration.GetValue<int>(nameof(MaxRestRetry));

        #endregion
    }
}
