/*
 * Reads the app's name, package name, build number and version as strings.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IAppInfoService
    {
        string GetName();

        string GetPackageName();

        string GetBuildNumber();

        string GetVersion();
    }
}
