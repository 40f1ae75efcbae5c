// Stand-in for Serilog's Android log sink: writes each event to standard output, as the device
// log would show it.
using System;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class LoggerConfigurationAndroidExtensions
    {
        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration, LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose) =>
            sinkConfiguration.Sink(new AndroidLogSink(), restrictedToMinimumLevel);

        private class AndroidLogSink : ILogEventSink
        {
            public void Emit(LogEvent logEvent)
            {
                logEvent.Properties.TryGetValue("SourceContext", out var tag);
                Console.WriteLine($"[Log] {logEvent.Level.ToString()[0]}/{tag?.ToString().Trim('"')}: {logEvent.RenderMessage()}{(logEvent.Exception == null ? "" : " " + logEvent.Exception.Message)}");
            }
        }
    }
}
