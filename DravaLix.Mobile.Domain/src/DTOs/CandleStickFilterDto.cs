/*
 * Candle query filter for one asset: a candle period, a required count, and start and end dates
 * held as strings.
 */
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.Domain.DTOs
{
    public class CandleStickFilterDto
    {
        public string AssetId { get; set; }
        public CandlePeriodType PeriodType { get; set; }
        public int Take { get; set; }

        //Mobile specific
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
