/*
 * Turns a chart candle period into a short localized label made of a count and a unit word.
 */
using System;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
    public class CandlePeriodTypeMapper : ICandlePeriodTypeMapper
    {
        /// <summary>
        /// Gives a localized label for a chart candle period, e.g. INTRADAY_15 gives "15 " followed by the
        /// Minutes text.
        /// </summary>
        public string Convert(CandlePeriodType candlePeriodType)
        {
            // INTRADAY values count minutes, so 60 and 240 read as 1 and 4 hours. A count of one
            // takes the singular resource, as in "1 " plus Minute for INTRADAY_1.
            switch (candlePeriodType)
            {
                case CandlePeriodType.INTRADAY_1:
                    return "1 " + AppResources.Minute;
                case CandlePeriodType.INTRADAY_5:
                    return "5 " + AppResources.Minutes;
                case CandlePeriodType.INTRADAY_15:
                    return "15 " + AppResources.Minutes;
                case CandlePeriodType.INTRADAY_30:
                    return "30 " + AppResources.Minutes;
                case CandlePeriodType.INTRADAY_60:
                    return "1 " + AppResources.Hour;
                case CandlePeriodType.INTRADAY_240:
                    return "4 " + AppResources.Hours;
                case CandlePeriodType.DAILY:
                    return "1 " + AppResources.Day;
                case CandlePeriodType.WEEKLY:
                    return "1 " + AppResources.Week;
            }
            // Any value without a case, including an integer cast to the enum, gets the
            // InvalidPeriodType text instead of an exception.
            return AppResources.InvalidPeriodType;
        }
    }
}
