/*
 * Reads the local database name from the injected configuration source each time the property is
 * read.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.DataAccess.Configuration
{
    public class DatabaseConfiguration : IDatabaseConfiguration
    {
        private readonly IConfiguration iConfiguration;
        public DatabaseConfiguration(IConfiguration iConfiguration)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
        }

        /// <summary>
        /// No caching: every read looks up the key "LocalDatabaseName", so later configuration
        /// changes show through.
        /// </summary>
        public string LocalDatabaseName => iConfiguration.GetValue<string>(nameof(LocalDatabaseName));
    }
}
