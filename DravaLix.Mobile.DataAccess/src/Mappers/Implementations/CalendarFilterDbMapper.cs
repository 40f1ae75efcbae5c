/*
 * Converts calendar filters between domain and row form. On write, the country list is stored
 * twice: as a copied list and as text produced by the injected IConvert in CountriesBlobbed. On
 * read, countries are rebuilt only from that text, and the row's list is ignored. Null input
 * yields null in both directions. Serialization uses settings that skip null values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;
using Newtonsoft.Json;

namespace DravaLix.Mobile.DataAccess.Mappers.Implementations
{
    public class CalendarFilterDbMapper : ICalendarFilterDbMapper
    {
        private readonly IConvert iConvert;
        /// <summary>
        /// Static, so it is shared by all instances; each constructor call replaces it with an
        /// equivalent settings object.
        /// </summary>
        private static JsonSerializerSettings SerializerSettings;

        public CalendarFilterDbMapper(IConvert iConvert)
        {
            this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            SerializerSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        }

        public CalendarFilterDb Convert(CalendarFilter source)
        {
            CalendarFilterDb calendarFilterDb = null;
            if (source != null)
            {
                // ToList copies the source sequence, so later changes to it do not reach the row.
                // A null country sequence stays null here.
                calendarFilterDb = new CalendarFilterDb
                {
                    Volatility = source.Volatility,
                    Countries = source.Countries?.ToList(),
                    CountriesBlobbed = iConvert.SerializeObject(source.Countries, SerializerSettings)
                };
            }
            return calendarFilterDb;
        }

        public CalendarFilter Convert(CalendarFilterDb source)
        {
            CalendarFilter calendarFilter = null;
            if (source != null)
            {
                // Only CountriesBlobbed is read, so a row whose text column was never filled
                // cannot carry its countries back.
                calendarFilter = new CalendarFilter
                {
                    Volatility = source.Volatility,
                    Countries = iConvert.DeserializeObject<IEnumerable<string>>(source.CountriesBlobbed, SerializerSettings)
                };
            }
            return calendarFilter;
        }
    }
}
