/*
 * Reads the App Center connection string from the injected configuration under the key
 * "AppCenterConnectionString", taken from the property name.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.Configuration;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Configuration
{
	public class XamarinFormsConfiguration : IXamarinFormsConfiguration
	{
		private readonly IConfiguration iConfiguration;

		public XamarinFormsConfiguration(IConfiguration iConfiguration)
		{
			this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
		}

		#region Public properties

		/// <summary>
		/// The value is looked up again on each read, not cached.
		/// </summary>
		public string AppCenterConnectionString => iConfiguration.GetValue<string>(nameof(AppCenterConnectionString));

		#endregion
	}
}
