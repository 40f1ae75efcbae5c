/*
 * Provides the calendar's Today tab. It hands its dependencies to CalendarBaseViewModel and
 * supplies only its title and a filter covering the current UTC day.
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
    public class CalendarTodayViewModel : CalendarBaseViewModel
    {
        public CalendarTodayViewModel(IImageResourcesMapper iImageResourceMapper,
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

        protected override EventDateFilterDto GetFilter(IEnumerable<string> countries, int? volatility)
        {
            // Midnight at the start of the UTC date. On a device at UTC+2 at 01:00 local time,
            // this is still the previous calendar day.
            var today = DateTime.UtcNow.Date;

            // The end is one minute before the next midnight, so the range runs from 00:00 to
            // 23:59 UTC of the same day rather than reaching tomorrow's midnight. Null volatility
            // and null countries fall back to 0 and DefaultCountries.
            return new EventDateFilterDto
            {
                View = CalendarViewType.Past,
                Volatility = volatility.GetValueOrDefault(),
                Countries = countries ?? DefaultCountries,
                StartDateUtc = today,
                EndDateUtc = today.AddDays(1).AddMinutes(-1)
            };
        }

        protected override void InitializeProperties()
        {
            // Upper-cased with the current culture's rules, like the other tabs' titles.
            Title = AppResources.Today.ToUpper();
        }
    }
}
