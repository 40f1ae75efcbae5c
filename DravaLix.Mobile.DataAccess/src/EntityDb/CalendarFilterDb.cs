/*
 * Row shape for a calendar filter: a volatility value plus a list of countries kept as text.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;

namespace DravaLix.Mobile.DataAccess.EntityDb
{
    public class CalendarFilterDb
    {
        public int Volatility { get; set; }

        /// <summary>
        /// The list is not its own column; SQLiteNetExtensions keeps it serialized in
        /// CountriesBlobbed.
        /// </summary>
        [TextBlob(nameof(CountriesBlobbed))]
        public List<string> Countries { get; set; }

        public string CountriesBlobbed { get; set; }
    }
}
