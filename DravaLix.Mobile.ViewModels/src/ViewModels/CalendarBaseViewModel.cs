/*
 * Abstract base for calendar screens that fetches event dates through the calendar service, groups
 * them into one CalendarDayModel per day and opens a detail carousel when an event is tapped. The
 * saved filter comes from the local filter database and is kept in savedFilter. On each appearance
 * it is compared with the stored copy, together with cached copies of the local-timezone and
 * notification settings, to decide whether a reload is needed. LoadEventDates is the single
 * loading path: it sets IsRefreshing while it runs and leaves its outcome in IsLoaded. Subclasses
 * supply InitializeProperties and GetFilter, which turns the selected countries and volatility
 * into the request filter.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.Comparers;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System;
using System.Windows.Input;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
	public abstract class CalendarBaseViewModel : NavigationBarWithFilterViewModel<CalendarFilterViewModel>
	{
		#region Members

		private readonly IImageResourcesMapper iImageResourceMapper;
		private readonly ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase;
		private readonly ICalendarFilterLocalDatabase iCalendarFilterLocalDatabase;
		private readonly ICalendarFilterMapper iCalendarFilterMapper;
		private readonly IViewModelsConfiguration iViewModelsConfiguration;
		private readonly ICalendarService iCalendarService;
		private readonly IEventDateModelMapper iEventDateModelMapper;
		private readonly ILogger iLogger;
		private readonly IMessaging iMessaging;
		private readonly IUserConfigurationService iUserConfigurationService;
		private readonly INetworkIssueUIService iNetworkIssueUIService;
		private readonly CalendarFilterComparer calendarFilterComparer;

		/// <summary>
		/// Replaced as a whole on every successful load, never edited in place, so bindings see one
		/// property change per load.
		/// </summary>
		private ObservableCollection<CalendarDayModel> calendarDayModels;

		private DelegateCommand<EventDateModel> notificationCalendarTappedCommand;
		private DelegateCommand<EventDateModel> itemTappedCommand;
		private DelegateCommand refreshDataCommand;

		/// <summary>
		/// Last filter read from the local database. It is the fallback filter for
		/// InitializeDataAsync and the refresh command.
		/// </summary>
		private Domain.Entities.Calendar.CalendarFilter savedFilter;

		/// <summary>
		/// Settings values captured at the last appearance, so OnAppearing can tell when the user
		/// has changed them since then.
		/// </summary>
		private bool localtimezoneIsActive;
		private bool calendarNotificationsIsActive;
		#endregion

		#region Properties

		public ObservableCollection<CalendarDayModel> CalendarDayModels
		{
			get => calendarDayModels;
			set => ChangePropertyValue(ref calendarDayModels, value);
		}

		public ICommand ItemTappedCommand => itemTappedCommand;

		public ICommand NotificationCalendarTappedCommand => notificationCalendarTappedCommand;

		public override ICommand RefreshDataCommand => refreshDataCommand;

		/// <summary>
		/// Null whenever FilterParameter holds something other than a sequence of strings.
		/// </summary>
		protected IEnumerable<string> DefaultCountries => FilterParameter as IEnumerable<string>;

		#endregion

		#region Constructor

		protected CalendarBaseViewModel(IImageResourcesMapper iImageResourceMapper,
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
										INetworkIssueUIService iNetworkIssueUIService)
										: base(iNavigationService)
		{
			this.iImageResourceMapper = Guard.ArgumentNotNullAndReturn(iImageResourceMapper, nameof(iImageResourceMapper));
			this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
			this.iCalendarService = Guard.ArgumentNotNullAndReturn(iCalendarService, nameof(iCalendarService));
			this.iEventDateModelMapper = Guard.ArgumentNotNullAndReturn(iEventDateModelMapper, nameof(iEventDateModelMapper));
			this.iSubscribedEventLocalDatabase = Guard.ArgumentNotNullAndReturn(iSubscribedEventLocalDatabase, nameof(iSubscribedEventLocalDatabase));
			this.iCalendarFilterLocalDatabase = Guard.ArgumentNotNullAndReturn(iCalendarFilterLocalDatabase, nameof(iCalendarFilterLocalDatabase));
			this.iCalendarFilterMapper = Guard.ArgumentNotNullAndReturn(iCalendarFilterMapper, nameof(iCalendarFilterMapper));
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
			this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
			this.iNetworkIssueUIService = Guard.ArgumentNotNullAndReturn(iNetworkIssueUIService, nameof(iNetworkIssueUIService));

			calendarFilterComparer = new CalendarFilterComparer();
			// Where and Select are deferred, so each enumeration re-reads the configured
			// countries' Checked flags instead of keeping a snapshot.
			FilterParameter = this.iViewModelsConfiguration.CalendarCountries.Where(x => x.Checked).Select(x => x.Code);

			this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
			localtimezoneIsActive = this.iUserConfigurationService.LocaltimezoneIsActive;
			calendarNotificationsIsActive = this.iUserConfigurationService.CalendarNotificationsIsActive;

			// This virtual call runs before the derived constructor body, so overrides cannot rely
			// on fields set there.
			InitializeProperties();
			InitializeCommands();
		}

		#endregion

		#region Override Methods

		public override async Task OnAppearing()
		{
			// A changed timezone or notification setting only clears IsLoaded here. The reload is
			// decided by the filter check below or by the base implementation.
			if (localtimezoneIsActive != iUserConfigurationService.LocaltimezoneIsActive)
			{
				IsLoaded = false;
			}
			if (calendarNotificationsIsActive != iUserConfigurationService.CalendarNotificationsIsActive)
			{
				IsLoaded = false;
			}

			localtimezoneIsActive = iUserConfigurationService.LocaltimezoneIsActive;
			calendarNotificationsIsActive = iUserConfigurationService.CalendarNotificationsIsActive;
			// The filter is re-read on every appearance, because it may have been edited on
			// another screen.
			Domain.Entities.Calendar.CalendarFilter newFilter = await iCalendarFilterLocalDatabase.GetAsync();

			if (!calendarFilterComparer.Equals(savedFilter, newFilter))
			{
				savedFilter = newFilter;
				// A changed filter forces a load right away, and IsLoaded takes the result.
				IsLoaded = await InitializeDataAsync(savedFilter);
			}
			else
			{
				await base.OnAppearing();
			}
		}
		/// <summary>
		/// Reports what LoadEventDates left in IsLoaded, so a failed load is tried again on the
		/// next appearance. With no filter given, the saved one is used.
		/// </summary>
		public override async Task<bool> InitializeDataAsync(object parameter = null)
		{
			await LoadEventDates(iCalendarFilterMapper.Convert(parameter as Domain.Entities.Calendar.CalendarFilter ?? savedFilter));
			return IsLoaded;
		}
		public override async Task OnReturnFromView(object parameter = null)
		{
			if (parameter is CalendarFilterDto calendarFilterDto && calendarFilterDto.SelectedCountries.IsNullOrEmpty())
			{
				await LoadEventDates(calendarFilterDto);
			}
		}

		protected abstract void InitializeProperties();

		#endregion

		#region Methods

		private void InitializeCommands()
		{
			// The callback refreshes the cached notification flag, so a toggle made through this
			// command is not seen as a settings change by the next OnAppearing.
			notificationCalendarTappedCommand = new NotificationCalendarCommand(() => this.calendarNotificationsIsActive = this.iUserConfigurationService.CalendarNotificationsIsActive);
			itemTappedCommand = new DelegateCommand<EventDateModel>(async (item) => await OnItemTapped(item));
			// The refresh always uses savedFilter, and the returned bool is discarded.
			refreshDataCommand = new DelegateCommand(async () => await InitializeDataAsync(savedFilter));
		}

		/// <summary>
		/// Full weekday name, abbreviated month and two-digit day, used as each day group's
		/// heading.
		/// </summary>
		protected const string DateFormat = "dddd, MMM dd";
		/// <summary>
		/// Abbreviated month directly followed by the two-digit day, with no separator.
		/// </summary>
		const string ShortDateFormat = "MMMdd";

		private async Task OnItemTapped(EventDateModel item)
		{
			if (item is null)
			{
				return;
			}

			object parameter = CreateEventDateNavigation(item);
			await iNavigationService.NavigateToAsync<CalendarDetailCarouselViewModel>(parameter, true);
		}

		/// <summary>
		/// Flattens the day groups in display order, so the carousel can page across days. For
		/// example, with days of 2 and 3 events, tapping the second event of the second day gives
		/// CurrentPosition 3. IndexOf returns -1 if the item is not in the list.
		/// </summary>
		private object CreateEventDateNavigation(EventDateModel current)
		{
			List<EventDateModel> eventDateModels = new List<EventDateModel>();
			foreach (CalendarDayModel calendarDayModel in CalendarDayModels)
			{
				eventDateModels.AddRange(calendarDayModel.Select(x => x));
			}

			return new EventDateNavigationDto { CurrentPosition = eventDateModels.IndexOf(current), Result = eventDateModels };
		}

		private async Task LoadEventDates(CalendarFilterDto calendarFilterDto = null)
		{
			// Retry callback handed to the network service. It reloads with the same filter as the
			// failed attempt.
			async void ReloadEventDates()
			{
				await LoadEventDates(calendarFilterDto);
			}

			try
			{
				// Cleared in finally, so it is reset on the early returns and on exceptions alike.
				IsRefreshing = true;
				// countries is null when either the filter or its SelectedCountries is null.
				// GetFilter decides what that means.
				IEnumerable<string> countries = calendarFilterDto?.SelectedCountries?.Select(x => x.Code);
				EventDateFilterDto eventCalendarFilterDto = this.GetFilter(countries, calendarFilterDto?.Volatility);

				var response = await iCalendarService.GetByFilterAsync(eventCalendarFilterDto);
				// A null response is treated as a network problem: the load counts as failed and a
				// retry is offered.
				if (response == null)
				{
					IsLoaded = false;
					iNetworkIssueUIService.CheckNetworkStatus(ReloadEventDates);
					return;
				}

				// An empty response is still a successful load, so the list is cleared and
				// IsLoaded stays true, which stops repeated retries.
				if (response.Any() == false)
				{
					IsLoaded = true;
					CalendarDayModels = new ObservableCollection<CalendarDayModel>();
					iLogger.LogDebug("There are no events.");
					return;
				}

				IEnumerable<EventDateModel> models = response.Select(iEventDateModelMapper.Convert);
				CalendarDayModels = GetGroupedCalendarEvents(models);
				IsLoaded = true;
			}
			catch (Exception ex)
			{
				// Any failure during fetch or mapping leaves the previous CalendarDayModels in
				// place.
				IsLoaded = false;
				iLogger.LogError(ex, "Error obtaining events.");
			}
			finally
			{
				IsRefreshing = false;
			}
		}

		private ObservableCollection<CalendarDayModel> GetGroupedCalendarEvents(IEnumerable<EventDateModel> models)
		{
			ObservableCollection<CalendarDayModel> calendarEvents = new ObservableCollection<CalendarDayModel>();
			// Reads the live setting rather than the cached field, so grouping matches the setting
			// at load time. In the local branch, an event at 23:30 UTC viewed at UTC+2 falls under
			// the next day. In both branches, groups follow the order in which each day first
			// appears in the response.
			if (this.iUserConfigurationService.LocaltimezoneIsActive)
			{
				calendarEvents = models.GroupBy(x => x.DateUtc.ToLocalTime().Date).Select(g => new CalendarDayModel(g.Key.ToLocalTime().ToString(DateFormat), g.Key.ToLocalTime().ToString(ShortDateFormat), g)).ToObservableCollection();
			}
			else
			{
				calendarEvents = models.GroupBy(x => x.DateUtc.Date).Select(g => new CalendarDayModel(g.Key.ToString(DateFormat), g.Key.ToString(ShortDateFormat), g)).ToObservableCollection();
			}

			return calendarEvents;
		}

		protected abstract Domain.DTOs.EventDateFilterDto GetFilter(IEnumerable<string> countries, int? volatility);
		#endregion
	}
}
