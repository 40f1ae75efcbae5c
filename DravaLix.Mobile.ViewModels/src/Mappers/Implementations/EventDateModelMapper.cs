/*
 * Maps a calendar EventDate to an EventDateModel for display, and maps that model back to a
 * minimal Event. The forward map copies the date's own fields and the nested Event's details. It
 * also builds a link by putting the event id into a fixed template.
 */
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using System;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
	public class EventDateModelMapper : IEventDateModelMapper
	{
		/// <summary>
		/// {0} is replaced with Event.Id through string.Format, so an id of 42 ends the path with
		/// "/event/42".
		/// </summary>
		private const string CalendarUrl = "https://www.marketnews.example/economic-calendar/event/{0}";
		public EventDateModel Convert(EventDate source)
		{
			// An EventDate without its Event maps to null, because most of the model's fields come
			// from the nested Event.
			if(source == null || source.Event == null)
			{ 
				return null; 
			}
			
			return new EventDateModel
			{
				Id = source.Id,
				DateUtc = source.DateUtc,
				EventName = source.Event.Name,
				EventId = source.Event.Id,
				Actual = source.Actual,
				Consensus = source.Consensus,
				Previous = source.Previous,
				CountryCode = source.Event.InternationalCountryCode,
				Symbol = source.Event.Symbol,
				PotencySymbol = source.Event.PotencySymbol,
				Volatility = source.Volatility,
				IsBetterThanExpected = source.IsBetterThanExpected,
				IsSubscribedToNotification = source.Event.IsSubscribed,
				HtmlContent = source.Event.HTMLDescription,
				Url = string.Format(CalendarUrl, source.Event.Id)
			};
		}

		public Event Convert(EventDateModel source)
		{
			if (source == null)
			{
				return null;
			}

			// Only the id and name are carried back; every other Event field keeps its default
			// value.
			return new Event
			{
				Id = source.EventId,
				Name = source.EventName
			};
		}
	}
}
