/*
 * Exposes the App Center connection string read from app configuration.
 */
namespace DravaLix.Mobile.Configuration
{
	public interface IXamarinFormsConfiguration
	{
		string AppCenterConnectionString { get; }
	}
}
