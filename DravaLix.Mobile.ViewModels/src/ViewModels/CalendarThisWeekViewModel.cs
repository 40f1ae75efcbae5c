/*
 * Provides the calendar's This Week tab: a CalendarBaseViewModel subclass that keeps the base
 * behaviour and supplies only its title and a filter bounded by the current UTC week.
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
    public class CalendarThisWeekViewModel : CalendarBaseViewModel
    {
        public CalendarThisWeekViewModel(IImageResourcesMapper iImageResourceMapper,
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
            // Date drops the time of day, so both bounds are midnights of the UTC date rather than
            // of the device's local date.
            var today = DateTime.UtcNow.Date;
            // DayOfWeek counts from Sunday as 0, so stepping back that many days lands on this
            // week's Sunday. On a Thursday (4) it goes back four days, and on a Sunday it stays on
            // today.
            var startDate = today.AddDays(-(int)today.DayOfWeek);
            // Six days after that Sunday is Saturday at midnight, so the range runs from Sunday to
            // Saturday.
            var endDate = startDate.AddDays(6);

            // As in the other calendar tabs, a null volatility becomes 0 and null countries become
            // DefaultCountries.
            return new EventDateFilterDto
            {
                View = CalendarViewType.Past,
                Volatility = volatility.GetValueOrDefault(),
                Countries = countries ?? DefaultCountries,
                StartDateUtc = startDate,
                EndDateUtc = endDate
            };
        }

        protected override void InitializeProperties()
        {
            Title = AppResources.ThisWeek.ToUpper();
        }
    }
}
