/*
 * Builds the global Serilog logger that DeviceLogger writes through. Events go to Android's log
 * output, and each one carries the app's package name as a property.
 */
using DravaLix.Mobile.Framework.Logging;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Serilog;
using Serilog.Events;

namespace DravaLix.Mobile.Base.Droid.Framework.Logging
{
    public class LoggerConfig : ILoggerConfig
    {

        #region Attributes

        private readonly IAppInfoService iAppInfoService;
        
        #endregion
        
        #region Costructor
        
        public LoggerConfig(IAppInfoService iAppInfoService)
        {
            this.iAppInfoService = Guard.ArgumentNotNullAndReturn(iAppInfoService, nameof(iAppInfoService));
        }
        
        #endregion

        #region ILogger Config

        public void RegisterLogger()
        {
            // Events below Information are dropped by the minimum level. The sink's Verbose
            // restriction passes everything that gets through, so Information is the effective
            // lowest level.
            var minimumLevel = LogEventLevel.Information;
            string logTag = iAppInfoService.GetPackageName();

            // Assigning Log.Logger replaces any earlier logger for the whole process. WithProperty
            // adds SourceContext holding the package name to every event, and its final false
            // argument means the value is not destructured.
            Log.Logger = new LoggerConfiguration()
                                    .WriteTo.AndroidLog(restrictedToMinimumLevel: LogEventLevel.Verbose)
                                    .MinimumLevel.Is(minimumLevel)
                                    .Enrich.WithProperty("SourceContext", logTag, false)
                                    .CreateLogger();
        }
        
        #endregion
        
    }
}
