/*
 * Contract for reading a configuration value by key, returned as type T.
 */
namespace DravaLix.Configuration.Abstractions.Standard
{
    public interface IConfiguration
    {
        T GetValue<T>(string key);
    }
}
