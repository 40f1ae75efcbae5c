/*
 * Exposes two settings from the injected configuration, reading each again on every access with
 * the property's own name as the key.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Presentation.Configuration
{
    public class PresentationConfiguration : IPresentationConfiguration
    {
        private readonly IConfiguration iConfiguration;

        public PresentationConfiguration(IConfiguration iConfiguration)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
        }

        /// <summary>
        /// nameof ties the key to the property name, so renaming the property changes which setting
        /// is read.
        /// </summary>
        public string TeletraderPushHandshakeOptionsJson => iConfiguration.GetValue<string>(nameof(TeletraderPushHandshakeOptionsJson));

        public string TeletraderPushBaseUrl => iConfiguration.GetValue<string>(nameof(TeletraderPushBaseUrl));
    }
}
