using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    /// <summary>
    /// Writes the history request as "symbol=...;period=...;take=...;start=yyyyMMdd;end=yyyyMMdd",
    /// the period by its CandlePeriodType name.
    /// </summary>
    public class CandleStickFilterMapper : ICandleStickFilterMapper
    {
        public string Convert(CandleStickFilterDto source)
        {
            if (source == null)
            {
                return null;
            }

            return $"symbol={source.AssetId};period={source.PeriodType};take={source.Take};start={source.StartDate};end={source.EndDate}";
        }
    }
}
