/*
 * Converts between the calendar filter entity and its screen DTO. Toward the entity, only the
 * Codes of selected countries are kept; toward the DTO, the country list is expanded through the
 * injected country filter mapper.
 */
using System.Linq;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
    public class CalendarFilterMapper : ICalendarFilterMapper
    {
        private readonly ICountryFilterMapper iCountryFilterMapper;

        public CalendarFilterMapper(
            ICountryFilterMapper iCountryFilterMapper)
        {
            this.iCountryFilterMapper = Guard.ArgumentNotNullAndReturn(iCountryFilterMapper, nameof(iCountryFilterMapper));
        }

        public CalendarFilter Convert(CalendarFilterDto source)
        {
            CalendarFilter result = null;

            if (source != null)
            {
                // Volatility must have a value, since .Value throws when it is null. Countries
                // stays a deferred LINQ query that is filtered each time it is enumerated, so
                // later IsSelected changes show through.
                result = new CalendarFilter
                {
                    Volatility = source.Volatility.Value,
                    Countries = source.SelectedCountries.Where(x => x.IsSelected).Select(x => x.Code),
                };
            }

            return result;
        }

        public CalendarFilterDto Convert(CalendarFilter source)
        {
            CalendarFilterDto result = null;

            // Yields null when the source is null or its Countries fail IsNullOrEmpty, so a filter
            // with no countries has no DTO.
            if (source != null && !source.Countries.IsNullOrEmpty())
            {
                result = new CalendarFilterDto
                {
                    Volatility = source.Volatility,
                    SelectedCountries = iCountryFilterMapper.Convert(source.Countries.ToList()),
                };
            }

            return result;
        }
    }
}
