/*
 * Provides the calendar's Tomorrow tab. It passes its dependencies to CalendarBaseViewModel and
 * supplies only its title and a filter for the UTC day after today.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using System;
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class CalendarTomorrowViewModel : CalendarBaseViewModel
    {
        public CalendarTomorrowViewModel(IImageResourcesMapper iImageResourceMapper,
            IViewModelsConfiguration iViewModelsConfiguration,
            INavigationService iNavigationService,
            ICalendarService iCalendarService,
            IEventDateModelMapper iEventDateModelMapper,
            ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase,
            ICalendarFilterLocalDatabase iCalendarFilterLocalDatabase,
            ICalendarFilterMapper iCalendarFilterMapper,
            ILogger iLogger,
            IMessaging iMessaging,
            IUserConfigurationService iUserConfigurationService,
            INetworkIssueUIService iNetworkIssueUIService) : base(iImageResourceMapper,
                iViewModelsConfiguration,
                iNavigationService,
                iCalendarService,
                iEventDateModelMapper,
                iSubscribedEventLocalDatabase,
                iCalendarFilterLocalDatabase,
                iCalendarFilterMapper,
                iLogger,
                iMessaging,
                iUserConfigurationService,
                iNetworkIssueUIService)
        { }

        /// <summary>
        /// Start and end are both tomorrow at midnight; the request carries only their dates, so
        /// both name tomorrow's whole day, as today's bounds name today.
        /// </summary>
        protected override EventDateFilterDto GetFilter(IEnumerable<string> countries, int? volatility)
        {
            // Tomorrow follows the UTC date, not the device's. At 23:30 local time on a UTC-2
            // device it is already 01:30 UTC the next day, so tomorrow here is the day after that.
            var today = DateTime.UtcNow.Date;
            var tomorrow = today.AddDays(1);

            // Only volatility and countries depend on the arguments: a null volatility becomes 0,
            // and null countries fall back to DefaultCountries.
            return new EventDateFilterDto
            {
                View = CalendarViewType.Past,
                Volatility = volatility.GetValueOrDefault(),
                Countries = countries ?? DefaultCountries,
                StartDateUtc = tomorrow,
                EndDateUtc = tomorrow
            };
        }

        protected override void InitializeProperties()
        {
            // Upper-cased with the current culture's rules, like the other tabs' titles.
            Title = AppResources.Tomorrow.ToUpper();
        }
    }
}
