/*
 * Maps an EventDateResponse to a calendar EventDate: the nested Event goes through the injected
 * IEventResponseMapper, and every other field is copied one to one. A null response maps to null
 * without calling the inner mapper.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class EventDateResponseMapper : IEventDateResponseMapper
    {
        private readonly IEventResponseMapper iEventResponseMapper;

        public EventDateResponseMapper(IEventResponseMapper iEventResponseMapper)
        {
            this.iEventResponseMapper = Guard.ArgumentNotNullAndReturn(iEventResponseMapper, nameof(iEventResponseMapper));
        }

        public EventDate Convert(EventDateResponse source)
        {
            if (source == null)
            {
                return null;
            }

            // Event is the only field not copied directly, so changes to how events map belong in
            // IEventResponseMapper; a field added to EventDate has to be added to this initializer
            // by hand.
            return new EventDate
            {
                Event = iEventResponseMapper.Convert(source.Event),
                Id = source.Id,
                DateUtc = source.DateUtc,
                Comments = source.Comments,
                IsPreliminary = source.IsPreliminary,
                PeriodType = source.PeriodType,
                ForPeriod = source.ForPeriod,
                Volatility = source.Volatility,
                Actual = source.Actual,
                Consensus = source.Consensus,
                HasRelatedContent = source.HasRelatedContent,
                Previous = source.Previous,
                Revised = source.Revised,
                IsTentative = source.IsTentative,
                IsAllDay = source.IsAllDay,
                IsBetterThanExpected = source.IsBetterThanExpected,
                HasNews = source.HasNews,
                HasRelateds = source.HasRelateds,
                HasHistory = source.HasHistory,
                UrlSource = source.UrlSource,
                CreateDateUtc = source.CreateDateUtc
            };
        }
    }
}
