/*
 * Reads the device's model, platform, version and manufacturer as strings.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IDeviceInfoService
    {
        string GetModel();

        string GetPlatform();

        string GetVersion();

        string GetManufacturer();
    }
}
