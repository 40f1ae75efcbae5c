/*
 * Adapts the app's ILogger onto an IDeviceLogger given at construction. Each method is a one-line
 * forward to the device logger method with the same level and arguments, so the device logger
 * alone decides formatting and output.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Framework.Logging
{
    /// <summary>
    /// The app's ILogger: every call goes to the device's logger.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly IDeviceLogger iDeviceLogger;

        public Logger(IDeviceLogger iDeviceLogger)
        {
            this.iDeviceLogger = Guard.ArgumentNotNullAndReturn(iDeviceLogger, nameof(iDeviceLogger));
        }

        public void LogDebug(string message) => iDeviceLogger.LogDebug(message);

        public void LogInfo(string message) => iDeviceLogger.LogInfo(message);

        /// <summary>
        /// ILogger calls this level LogWarning, while the device logger calls it LogWarn.
        /// </summary>
        public void LogWarning(string message) => iDeviceLogger.LogWarn(message);

        public void LogError(string message) => iDeviceLogger.LogError(message);

        public void LogError(Exception exception) => iDeviceLogger.LogError(exception);

        public void LogError(Exception exception, string message) => iDeviceLogger.LogError(exception, message);
    }
}
