/*
 * Provides the calendar's Now tab. It passes every constructor dependency unchanged to
 * CalendarBaseViewModel and overrides only the event filter it requests and its title.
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
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class CalendarNowViewModel : CalendarBaseViewModel
    {
        public CalendarNowViewModel(IImageResourcesMapper iImageResourceMapper,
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
        /// Requests the Now view with no date range, unlike the Today, Tomorrow and This Week tabs.
        /// A null volatility becomes 0, and a null country list falls back to the base class's
        /// DefaultCountries, so a call without a filter still asks for the default countries.
        /// </summary>
        protected override EventDateFilterDto GetFilter(IEnumerable<string> countries, int? volatility)
        {
            return new EventDateFilterDto
            {
                View = CalendarViewType.Now,
                Volatility = volatility.GetValueOrDefault(),
                Countries = countries ?? DefaultCountries
            };
        }

        protected override void InitializeProperties()
        {
            // The parameterless ToUpper uses the current culture's casing rules, so the localized
            // label is upper-cased as that culture expects.
            Title = AppResources.Now.ToUpper();
        }
    }
}
