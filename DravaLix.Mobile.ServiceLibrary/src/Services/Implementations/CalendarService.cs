/*
 * Fetches calendar event dates from the REST API and marks the ones the user has subscribed to,
 * using locally stored subscriptions. Nothing from the API is cached here. Only the subscription
 * flag is filled in from the local database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class CalendarService : ICalendarService
	{
		private readonly ICalendarRest iCalendarRest;
		private readonly ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase;
		private readonly ISubscribedEventMapper iSubscribedEventMapper;
		private readonly IUserConfigurationService iUserConfigurationService;

		public CalendarService(
			ICalendarRest iCalendarRest, 
			ISubscribedEventLocalDatabase iSubscribedEventLocalDatabase, 
			ISubscribedEventMapper iSubscribedEventMapper,
			IUserConfigurationService iUserConfigurationService)
		{
			this.iCalendarRest = Guard.ArgumentNotNullAndReturn(iCalendarRest, nameof(iCalendarRest));
			this.iSubscribedEventLocalDatabase = Guard.ArgumentNotNullAndReturn(iSubscribedEventLocalDatabase, nameof(iSubscribedEventLocalDatabase));
			this.iSubscribedEventMapper = Guard.ArgumentNotNullAndReturn(iSubscribedEventMapper, nameof(iSubscribedEventMapper));
			this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
		}

        public async Task<IEnumerable<EventDate>> GetByFilterAsync(EventDateFilterDto filter)
		{
			// Stays null when the response is not New, so callers get null in that case and an
			// empty list only when New data is null.
			List<EventDate> result = null;

			var apiResult = await iCalendarRest.GetByFilterAsync(filter);

			if (apiResult.Type == Rest.Models.Enum.SdkResponseType.New)
			{
				if (apiResult.Data == null)
				{
					return new List<EventDate>();
				}

				result = apiResult.Data.ToList();

                // When calendar notifications are off, IsSubscribed keeps whatever value the API
                // returned.
                if (iUserConfigurationService.CalendarNotificationsIsActive)
                {
                    var subscribedEvents = await iSubscribedEventLocalDatabase.GetAsync();

                    // Each event is matched by Id against the whole subscription list. With 50
                    // events and 10 subscriptions, that is up to 500 comparisons.
                    result.ForEach(e => e.Event.IsSubscribed = subscribedEvents.Any(s => s.Id == e.Event.Id));
                }
			}
            
			return result;
		}
        
		public async Task<EventDate> GetByIdAsync(Guid postId)
		{
			EventDate result = null;

			var apiResult = await iCalendarRest.GetByIdAsync(postId);

			if (apiResult.Type == Rest.Models.Enum.SdkResponseType.New)
			{
				result = apiResult.Data;
			}

			// A null result, or one without an Event, is returned without a local lookup.
			if (result?.Event == null)
			{
				return result;
			}

			var subscribedEvent = await iSubscribedEventLocalDatabase.GetByIdAsync(result.Event.Id);

			// Only sets the flag to true. A missing subscription leaves the API value in place.
			if (subscribedEvent != null)
			{
				result.Event.IsSubscribed = true;
			}

			return result;
		}
	}
}
