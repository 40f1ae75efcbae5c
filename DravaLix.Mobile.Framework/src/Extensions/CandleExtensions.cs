using System;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.Framework.Extensions
{
    public static class CandleExtensions
    {
        /// <summary>
        /// True when the tick falls in the same period as the candle: the same block of minutes for
        /// intraday periods, the same day, or the same week starting on Monday.
        /// </summary>
        public static bool DataIsFromSameCandle(this CandlePeriodType periodType, Candle lastCandle, Tick tick)
        {
            return lastCandle != null && PeriodStart(periodType, lastCandle.DateTime) == PeriodStart(periodType, tick.DateTime);
        }

        private static DateTime PeriodStart(CandlePeriodType periodType, DateTime dateTime)
        {
            switch (periodType)
            {
                case CandlePeriodType.DAILY:
                    return dateTime.Date;
                case CandlePeriodType.WEEKLY:
                    return dateTime.Date.AddDays(-(((int)dateTime.DayOfWeek + 6) % 7));
                default:
                    long period = TimeSpan.FromMinutes(Minutes(periodType)).Ticks;
                    return new DateTime(dateTime.Ticks - dateTime.Ticks % period);
            }
        }

        private static int Minutes(CandlePeriodType periodType)
        {
            switch (periodType)
            {
                case CandlePeriodType.INTRADAY_5: return 5;
                case CandlePeriodType.INTRADAY_15: return 15;
                case CandlePeriodType.INTRADAY_30: return 30;
                case CandlePeriodType.INTRADAY_60: return 60;
                case CandlePeriodType.INTRADAY_240: return 240;
                default: return 1;
            }
        }
    }
}
