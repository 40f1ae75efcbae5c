/*
 * Stores and reads ETag strings in persisted app settings. Each caller key gets a prefix, so
 * "ASSETS" is stored as "eTag_ASSETS" and stays apart from other settings keys.
 */
using System.Collections.Generic;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
    public class EtagService : IEtagService
    {
        private const string keyPrefix = "eTag";
        
		private readonly ILogger iLogger;

		public EtagService(ILogger iLogger)
        {
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
		}

		public void AddOrUpdate(string key, string value)
		{
			Guard.ArgumentNotNullOrWhiteSpace(key, nameof(key));
			// Blank values are rejected, so a stored ETag cannot be cleared through this method.
			Guard.ArgumentNotNullOrWhiteSpace(value, nameof(value));

			string tagKey = GenerateKey(key);

			Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(tagKey, value);
		}

		public string Get(string key)
		{
			Guard.ArgumentNotNullOrWhiteSpace(key, nameof(key));

			string tagKey = GenerateKey(key);
			
			// Returns null when no ETag has been stored for the key.
			return Plugin.Settings.CrossSettings.Current.GetValueOrDefault(tagKey, (string)null);
		}

        private string GenerateKey(string key)
        {
			return $"{keyPrefix}_{key}";
        }
    }
}
