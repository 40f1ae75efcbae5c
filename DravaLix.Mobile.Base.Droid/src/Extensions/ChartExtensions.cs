/*
 * SciChart helpers. One is a fluent setter for chart modifiers. The others feed domain candles
 * into an OHLC data series, either as a batch, as a single appended point, or by overwriting the
 * newest point.
 */
using System.Collections.Generic;
using System.Linq;

using SciChart.Charting.Modifiers;
using SciChart.Charting.Model.DataSeries;

using DateTime = System.DateTime;

using Candle = DravaLix.Mobile.Domain.Entities.Candle;

using DravaLix.Mobile.ViewModels.Services.Contracts;


namespace DravaLix.Mobile.Base.Droid.Extensions
{

    public static class ChartExtensions
    {

        public static ChartModifierBase WithReceiveHandledEvents(this ChartModifierBase modifier, bool receiveEvents)
        {
            // Returns the same modifier, so the setting can be chained straight after an object
            // initializer.
            modifier.SetReceiveHandledEvents(receiveEvents);
            return modifier;
        }

        public static void Append(this OhlcDataSeries<DateTime, double> series, IEnumerable<Candle> candles)
        {
            // The candle sequence is enumerated separately for each projection, and the five
            // sequences line up by position, so its order must be the same on every pass.
            IEnumerable<DateTime> dateTimes = candles.Select(x => x.DateTime);
            IEnumerable<double> opens = candles.Select(x => x.Open);
            IEnumerable<double> closes = candles.Select(x => x.Close);
            IEnumerable<double> highs = candles.Select(x => x.High);
            IEnumerable<double> lows = candles.Select(x => x.Low);

            // The library takes the values in the order open, high, low, close, which differs from
            // the order in which the projections are built.
            series.Append(dateTimes, opens, highs, lows, closes);
        }

        public static void Append(this OhlcDataSeries<DateTime, double> series, Candle candle)
        {
            series.Append(candle.DateTime, candle.Open, candle.High, candle.Low, candle.Close);
        }

        /// <summary>
        /// Replaces the open, high, low and close of the last point but keeps that point's x value,
        /// so the candle's DateTime is not used. An empty series is left unchanged.
        /// </summary>
        public static void UpdateLast(this OhlcDataSeries<DateTime, double> series, Candle candle)
        {
            if (series.Count > 0)
            {
                series.Update(series.Count - 1, candle.Open, candle.High, candle.Low, candle.Close);
            }
        }

    }

}
