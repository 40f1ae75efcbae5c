/*
 * Keeps a candlestick chart in step with incoming market data through a set of abstract drawing
 * hooks. A batch of candles from OnCandlesReceived sets the shared lastCandle and periodType and
 * builds axes, series, modifiers and annotations. Later ticks from OnTickReceived either extend
 * lastCandle or start a new candle, so a batch must arrive before ticks have any effect. Both
 * public entry points pass their work to the abstract Invoke...WithUpdatesSuspended hooks, while
 * the protected ...WithUpdatesSuspended methods hold the steps that subclasses run from there.
 * Failures in either path are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Presentation.Controls.LiveChart;
using DravaLix.Mobile.Presentation.Exceptions;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Presentation.Chart.Implementations
{
    public abstract class FinancialChartBase : IFinancialChartBase
    {
        #region Properties

        protected readonly ILogger iLogger;

        /// <summary>
        /// The candle that incoming ticks extend; it is null until a non-empty batch has been
        /// received, and OnTickReceived ignores ticks while it is.
        /// </summary>
        protected Candle lastCandle;

        /// <summary>
        /// Set from each batch's settings and used to decide whether a tick still belongs to
        /// lastCandle.
        /// </summary>
        protected CandlePeriodType periodType;

        protected const uint strokeUpColor = 0xFF00AA00;
        protected const uint strokeDownColor = 0xFFFF0000;
        protected const uint fillUpBrushColor = 0x8800AA00;
        protected const uint fillDownBrushColor = 0x88FF0000;

        protected const double minimumCandlesShown = 10d;
        protected const double initialCandlesShown = 120d;

        protected const double rightCandlesMargin = 8d;

        #endregion

        #region Constructor

        protected FinancialChartBase(ILogger iLogger)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        #endregion

        #region Local methods

        protected abstract void PrepareEmptyAxes();

        protected abstract void PrepareXAxis(int numCandles);

        protected abstract void PrepareYAxis(int precision);

        protected abstract void PrepareModifiers();

        protected abstract void PrepareAnnotations(int precision);

        protected abstract void PrepareRenderableSeries(List<Candle> candles);

        protected abstract void InsertLastCandle();

        protected abstract void UpdateLastCandle();

        protected abstract void ShiftVisibleRange();

        protected abstract void UpdateAxisMarker();

        protected abstract bool HasSurface();

        protected abstract void InvokeOnCandlesReceivedWithUpdatesSuspended(List<Candle> candles, ChartSettings settings);

        protected abstract void InvokeOnTickReceivedWithUpdatesSuspended(Tick tick);

        protected abstract void InvokePrepareEmptyChartWithUpdatesSuspended();

        #endregion

        #region Protected methods

        protected void PrepareEmptyChart()
        {
            InvokePrepareEmptyChartWithUpdatesSuspended();
        }

        protected void PrepareEmptyChartWithUpdatesSuspended()
        {
            PrepareEmptyAxes();
        }

        /// <summary>
        /// The final element of the list becomes lastCandle, so ticks only ever touch that candle.
        /// The precision from the settings goes to both the Y axis and the annotations.
        /// </summary>
        protected void OnCandlesReceivedWithUpdatesSuspended(List<Candle> candles, ChartSettings settings)
        {
            lastCandle = candles.Last();
            periodType = settings.CandlePeriodType;

            PrepareXAxis(candles.Count);
            PrepareYAxis(settings.Precision);
            PrepareRenderableSeries(candles);
            PrepareModifiers();
            PrepareAnnotations(settings.Precision);
        }

        protected void OnTickReceivedWithUpdatesSuspended(Tick tick)
        {
            // When the period type places the tick in lastCandle's period, the candle is updated
            // in place and redrawn. Otherwise a new candle starts from the tick's DateTime and
            // Last price, is appended, and the visible range moves on. The axis marker is
            // refreshed in both cases.
            if (periodType.DataIsFromSameCandle(lastCandle, tick))
            {
                lastCandle.Update(tick);
                UpdateLastCandle();
            }
            else
            {
                lastCandle = new Candle(tick.DateTime, tick.Last);
                InsertLastCandle();
                ShiftVisibleRange();
            }

            UpdateAxisMarker();
        }

        #endregion

        #region Public methods

        public void OnCandlesReceived(List<Candle> candles, ChartSettings settings)
        {
            try
            {
                // A null or empty list throws here and is logged by the catch below, which leaves
                // lastCandle and periodType as they were.
                if (candles.IsNullOrEmpty())
                {
                    throw new FinancialChartException(message: "There are no candles");
                }

                InvokeOnCandlesReceivedWithUpdatesSuspended(candles, settings);
            }
            catch (Exception e)
            {
                iLogger.LogError(e, "Error inserting candle data into the chart");
            }
        }

        public void OnTickReceived(Tick tick)
        {
            // Checked outside the try, so a tick that arrives before any batch is dropped silently
            // rather than logged.
            if (lastCandle is null)
            {
                return;
            }

            try
            {
                InvokeOnTickReceivedWithUpdatesSuspended(tick);
            }
            catch (Exception e)
            {
                iLogger.LogError(e, "Error updating chart candles with last tick");
            }
        }

        /// <summary>
        /// Builds a numeric format with the given number of decimal places: precision 3 gives
        /// "0.000", while 0 or a negative value leaves just "0.".
        /// </summary>
        protected string GetFormatString(int precision)
        {
            var precisionString = "0.";
            for (var i = 0; i < precision; i++)
            {
                precisionString += "0";
            }

            return precisionString;
        }

        #endregion
    }
}
