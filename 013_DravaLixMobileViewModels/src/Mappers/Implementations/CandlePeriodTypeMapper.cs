using System;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
    public class CandlePeriodTypeMapper : ICandlePeriodTypeMapper
    {
        /// <summary>
        /// Gives a localized label for a chart candle period, e.g. M15 gives "15 " followed by the
        /// Minutes text.
        /// </summary>
        public string Convert(CandlePeriodType candlePeriodType)
        {
            switch (candlePeriodType)
            {
                case CandlePeriodType.M1:
                    // One-unit periods use the singular resource and the others the plural, so the
                    // number is written here and not formatted in.
                    return "1 " + AppResources.Minute;
                case CandlePeriodType.M5:
                    return "5 " + AppResources.Minutes;
                case CandlePeriodType.M15:
                    return "15 " + AppResources.Minutes;
                case CandlePeriodType.M30:
                    return "30 " + AppResources.Minutes;
                case CandlePeriodType.H1:
                    return "1 " + AppResources.Hour;
                case CandlePeriodType.H4:
                    return "4 " + AppResources.Hours;
                case CandlePeriodType.D1:
                    return "1 " + AppResources.Day;
                case CandlePeriodType.W1:
                    return "1 " + AppResources.Week;
            }
            // Any value not listed above, including one added to the enum later, gets the
            // localized invalid-period text rather than an exception.
            return AppResources.InvalidPeriodType;
        }
    }
}
