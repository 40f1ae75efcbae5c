/*
 * Price candle built from ticks: the price constructor opens it, and each Update folds in a later
 * tick.
 */
using System;

namespace DravaLix.Mobile.Domain.Entities
{
    public class Candle
    {
        public CandlePeriodType PeriodType { get; set; }
        public DateTime DateTime { get; set; }
        public double Open { get; set; }
        public double Close { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Volume { get; set; }

        public Candle() { }

        public Candle(DateTime dateTime, double last)
        {
            DateTime = dateTime;
            Open = Close = High = Low = last;
        }

        /// <summary>
        /// Only Close, High and Low move. From 10, ticks at 12 then 9 give High 12, Low 9 and Close
        /// 9, while Open, Volume and the time stay as set.
        /// </summary>
        public void Update(Tick tick)
        {
            Close = tick.Last;
            High = Math.Max(High, tick.Last);
            Low = Math.Min(Low, tick.Last);
        }
    }

    /// <summary>
    /// Explicit values 0 to 7 keep each member's numeric form fixed even if members are reordered.
    /// </summary>
    public enum CandlePeriodType
    {
        INTRADAY_1 = 0,
        INTRADAY_5 = 1,
        INTRADAY_15 = 2,
        INTRADAY_30 = 3,
        INTRADAY_60 = 4,
        INTRADAY_240 = 5,
        DAILY = 6,
        WEEKLY = 7,
    }
}
