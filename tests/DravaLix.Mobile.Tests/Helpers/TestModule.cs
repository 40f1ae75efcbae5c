using System;
using System.Collections.Generic;
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.Logging;

namespace DravaLix.Mobile.Tests.Helpers
{
    /// <summary>Registers what the device head would: its logger and its configuration, read from a dictionary.</summary>
    public class TestModule : IModule
    {
        public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

        public void Register(IServiceCollection services)
        {
            services.AddSingleton<IDeviceLogger, RecordingDeviceLogger>();
            services.AddSingleton<IConfiguration, DictionaryConfiguration>();
        }

        public class DictionaryConfiguration : IConfiguration
        {
            public T GetValue<T>(string key) => (T)System.Convert.ChangeType(Settings[key], typeof(T));
        }

        public class RecordingDeviceLogger : IDeviceLogger
        {
            public static readonly List<string> Lines = new List<string>();
            private static void Add(string level, string text) { lock (Lines) Lines.Add(level + ": " + text); }
            public void LogDebug(string message) => Add("Debug", message);
            public void LogDebug(Exception exception) => Add("Debug", exception.Message);
            public void LogDebug(Exception exception, string message) => Add("Debug", message);
            public void LogInfo(string message) => Add("Info", message);
            public void LogInfo(Exception exception) => Add("Info", exception.Message);
            public void LogInfo(Exception exception, string message) => Add("Info", message);
            public void LogWarn(string message) => Add("Warn", message);
            public void LogWarn(Exception exception) => Add("Warn", exception.Message);
            public void LogWarn(Exception exception, string message) => Add("Warn", message);
            public void LogError(string message) => Add("Error", message);
            public void LogError(Exception exception) => Add("Error", exception.Message);
            public void LogError(Exception exception, string message) => Add("Error", message);
            public void LogFatal(string message) => Add("Fatal", message);
            public void LogFatal(Exception exception) => Add("Fatal", exception.Message);
            public void LogFatal(Exception exception, string message) => Add("Fatal", message);
        }
    }
}
