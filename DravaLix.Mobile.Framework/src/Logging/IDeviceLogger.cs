/*
 * Platform logging contract with five levels, Debug through Fatal. Each level takes a message, an
 * exception, or both. Logger passes only messages at Debug, Info and Warn, and all three forms at
 * Error.
 */
using System;

namespace DravaLix.Mobile.Framework.Logging
{
    public interface IDeviceLogger
    {
        void LogDebug(string message);
        void LogDebug(Exception exception);
        void LogDebug(Exception exception, string message);
        void LogInfo(string message);
        void LogInfo(Exception exception);
        void LogInfo(Exception exception, string message);
        void LogWarn(string message);
        void LogWarn(Exception exception);
        void LogWarn(Exception exception, string message);
        void LogError(string message);
        void LogError(Exception exception);
        void LogError(Exception exception, string message);
        void LogFatal(string message);
        void LogFatal(Exception exception);
        void LogFatal(Exception exception, string message);
    }
}
