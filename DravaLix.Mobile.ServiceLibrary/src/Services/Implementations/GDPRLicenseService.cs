/*
 * Persists the GDPR approval status as the enum member's name under one settings key, and parses
 * it back when read. An absent setting reads as NotRequired.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class GDPRLicenseService : IGDPRLicenseService
	{
		private const string key = "GDPRApprovalStatus";
		
        private readonly ILogger iLogger;

		public GDPRLicenseService(ILogger iLogger)
		{
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public GDPRStatusType Get()
        {
            // An absent key yields the name "NotRequired", which parses back to that member.
            string GDPRApprovalStatus = Plugin.Settings.CrossSettings.Current.GetValueOrDefault(key, GDPRStatusType.NotRequired.ToString());

			iLogger.LogDebug("Retrieving GDPRApprovalStatus value: " + GDPRApprovalStatus);

            // Parsing ignores case. If the stored text is not a member name, result is the enum's
            // zero value, which is not necessarily NotRequired.
            Enum.TryParse(GDPRApprovalStatus, true, out GDPRStatusType result);

            return result;
        }

		public void AddOrUpdate(GDPRStatusType value)
		{
			Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(key, value.ToString());

			iLogger.LogDebug("Setting GDPRApprovalStatus value: " + value.ToString());
        }
    }
}
