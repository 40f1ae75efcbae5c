/*
 * Navigation payload pairing candle period names with the current period as an integer. Private
 * setters make both values read-only outside the class.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class CandlePeriodNavigationDto
    {
        public IEnumerable<string> CandlePeriodTypes { get; private set; }

        public int CurrentCandlePeriod { get; private set; }

        public CandlePeriodNavigationDto(IEnumerable<string> candlePeriodTypes, int currentCandlePeriod)
        {
            CandlePeriodTypes = candlePeriodTypes;
            CurrentCandlePeriod = currentCandlePeriod;
        }

        /// <summary>
        /// This constructor sets the same two properties as the other one and gives the same
        /// result; only the parameter order differs.
        /// </summary>
        public CandlePeriodNavigationDto(int currentCandlePeriod, IEnumerable<string> candlePeriodTypes)
        {
            CurrentCandlePeriod = currentCandlePeriod;
            CandlePeriodTypes = candlePeriodTypes;
        }
    }
}
