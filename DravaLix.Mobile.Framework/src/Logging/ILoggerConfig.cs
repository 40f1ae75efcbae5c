/*
 * Setup contract for logging, with one RegisterLogger call that takes nothing.
 */
namespace DravaLix.Mobile.Framework.Logging
{
    public interface ILoggerConfig
    {
        void RegisterLogger();
    }
}
