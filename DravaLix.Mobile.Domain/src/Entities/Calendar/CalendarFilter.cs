/*
 * Saved calendar filter holding a volatility level and country codes.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.Domain.Entities.Calendar
{
    public class CalendarFilter
    {
        public int Volatility { get; set; }
        public IEnumerable<string> Countries { get; set; }

        /// <summary>
        /// A null Countries prints as empty, e.g. "VolatilityIndex=2; Countries="; otherwise the
        /// codes are joined with commas.
        /// </summary>
        public override string ToString() => $"VolatilityIndex={Volatility}; Countries={string.Join(",", Countries ?? new List<string>())}";
    }
}
