/*
 * Maps a view model's class name to the screen name used for analytics through a fixed lookup
 * table. Names missing from the table give null.
 */
using System.Collections.Generic;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Mappers.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Presentation.Mappers.Implementations
{
    public class AnalyticsScreenMapper : IAnalyticsScreenMapper
    {
        private readonly ILogger iLogger;

        public AnalyticsScreenMapper(ILogger iLogger)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        /// <summary>
        /// Keys are matched exactly with the default string comparer. For example,
        /// "SettingsViewModel" gives "Settings", while "SettingsView" gives null.
        /// </summary>
        private static readonly Dictionary<string, string> ViewsByScreenName = new Dictionary<string, string>
        {
            { "NewsListViewModel", "News Home" },
            { "NewsFilterViewModel", "Filter News" },
            { "RatesTableViewModel", "Rates Home" },
            { "RatesTableFilterViewModel", "Filter Rates" },
            { "CalendarListViewModel", "Calendar Home" },
            { "CalendarFilterViewModel", "Filter Calendar" },
            { "CalendarTodayViewModel", "Calendar Today" },
            { "CalendarThisWeekViewModel", "Calendar This Week" },
            { "SettingsViewModel", "Settings" },
            { "TermsConditionsViewModel", "Terms Conditions"}
        };

        /// <summary>
        /// TryGetValue leaves screenName null on a miss. A null source makes the Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public string Convert(string source)
        {
            ViewsByScreenName.TryGetValue(source, out string screenName);

            return screenName;
        }
    }
}
