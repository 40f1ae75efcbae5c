/*
 * Implements the app's device logging contract by forwarding every call to Serilog's static Log.
 * There is one method for each level and argument shape. Events go wherever Log.Logger is
 * configured, so that logger must be set up, for example by LoggerConfig.RegisterLogger, before
 * output appears. Serilog's default static logger discards everything.
 */
using Serilog;
using System;
using DravaLix.Mobile.Framework.Logging;

namespace DravaLix.Mobile.Base.Droid.Framework.Logging
{

    public class DeviceLogger : IDeviceLogger
    {

        #region IDeviceLogger

        public void LogDebug(string message)
        {
            Log.Debug(message);
        }

        public void LogDebug(Exception exception)
        {
            // Overloads that take only an exception pass an empty message template, so the event
            // text is empty and the exception carries all the detail.
            Log.Debug(exception, "");
        }

        public void LogDebug(Exception exception, string message)
        {
            Log.Debug(exception, message);
        }

        public void LogInfo(string message)
        {
            // Info maps to Serilog's Information level, and Warn below maps to Warning.
            Log.Information(message);
        }

        public void LogInfo(Exception exception)
        {
            Log.Information(exception, "");
        }

        public void LogInfo(Exception exception, string message)
        {
            Log.Information(exception, message);
        }

        public void LogWarn(string message)
        {
            Log.Warning(message);
        }

        public void LogWarn(Exception exception)
        {
            Log.Warning(exception, "");
        }

        public void LogWarn(Exception exception, string message)
        {
            Log.Warning(exception, message);
        }

        public void LogError(string message)
        {
            Log.Error(message);
        }

        public void LogError(Exception exception)
        {
            Log.Error(exception, "");
        }

        public void LogError(Exception exception, string message)
        {
            Log.Error(exception, message);
        }

        public void LogFatal(string message)
        {
            // Fatal is Serilog's highest level, above Error.
            Log.Fatal(message);
        }

        public void LogFatal(Exception exception)
        {
            Log.Fatal(exception, "");
        }

        public void LogFatal(Exception exception, string message)
        {
            Log.Fatal(exception, message);
        }

        #endregion

    }

}
