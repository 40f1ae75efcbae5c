/*
 * Android SciChart version of the live candlestick chart, supplying the native pieces for the
 * hooks of FinancialChartBase. PrepareSurface creates the surface and prepares it empty. Candle
 * batches and ticks then pass through the Invoke…WithUpdatesSuspended overrides, which call back
 * into the base inside SuspendUpdates. The Prepare methods create dataSeries, xAxis, axisMarker
 * and axisMarkerLine, and the tick-time methods reuse them. Because of that, those Prepare steps
 * must run before ShiftVisibleRange, UpdateAxisMarker and the candle insert and update methods.
 */
using Android.Content;

using SciChart.Charting;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Modifiers;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;
using SciChart.Drawing.Common;

using System.Collections.Generic;
using System.Linq;

using AndroidColor = Android.Graphics.Color;


using Candle = DravaLix.Mobile.Domain.Entities.Candle;

using DravaLix.Mobile.Presentation.Chart.Implementations;
using DravaLix.Mobile.Presentation.Controls.LiveChart;

using DravaLix.Mobile.Base.Droid.Extensions;
using DravaLix.Mobile.Base.Droid.LiveChart.Providers;
using DravaLix.Mobile.Base.Droid.Listeners;

using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Threading;


using DravaLix.Mobile.ViewModels.Models;

using System;
using DravaLix.Mobile.Presentation.Controls;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Base.Droid.LiveChart
{
    public class FinancialChart : FinancialChartBase, IFinancialChart
    {

        #region Attributes

        private const float StrokeThickness = 1.5f;

        /// <summary>
        /// Null until PrepareSurface runs, and HasSurface reports this state.
        /// </summary>
        private SciChartSurface surface;

        /// <summary>
        /// A new series replaces this one on each PrepareRenderableSeries call, and tick updates
        /// append to or edit whichever instance is current.
        /// </summary>
        private OhlcDataSeries<System.DateTime, double> dataSeries;

        /// <summary>
        /// Kept so that ShiftVisibleRange can move the window without looking the axis up on the
        /// surface.
        /// </summary>
        private CategoryDateAxis xAxis;

        /// <summary>
        /// Y-axis price marker, paired with the horizontal line below. Both are placed at the last
        /// candle's close.
        /// </summary>
        private AxisMarkerAnnotation axisMarker;
        private HorizontalLineAnnotation axisMarkerLine;

        #endregion

        #region Constructor

        public FinancialChart(ILogger iLogger) : base(iLogger)
        {
        }

        #endregion

        #region IFinancialChart implementation

        /// <summary>
        /// Each call creates a new surface, stores it in the field and prepares it empty before
        /// returning it to the caller to place in a layout.
        /// </summary>
        public SciChartSurface PrepareSurface(Context context)
        {
            surface = new SciChartSurface(context);
            PrepareEmptyChart();
            return surface;
        }

        #endregion

        #region FinancialChartBase Overriden Methods (UI Safe)

        protected override bool HasSurface()
        {
            return (surface != null);
        }

        /// <summary>
        /// Label-free placeholder axes, so the empty surface has one X axis and one Y axis before
        /// any data arrives. PrepareXAxis and PrepareYAxis later clear and replace them.
        /// </summary>
        protected override void PrepareEmptyAxes()
        {
            CategoryDateAxis categoryDateAxisX = new CategoryDateAxis(surface.Context);
            categoryDateAxisX.DrawLabels = false;

            NumericAxis numericAxisY = new NumericAxis(surface.Context);
            numericAxisY.DrawLabels = false;

            surface.XAxes.Add(categoryDateAxisX);
            surface.YAxes.Add(numericAxisY);
        }

        /// <summary>
        /// Example with 500 candles: the visible range is 380 to 508, which shows the last 120
        /// candles plus 8 empty slots. Zooming out stops at the range -10 to 508.
        /// </summary>
        protected override void PrepareXAxis(int numCandles)
        {
            CategoryDateAxis categoryDateAxisX = new CategoryDateAxis(surface.Context)
            {
                GrowBy = new DoubleRange(0.0, 0.1),
                VisibleRange = new DoubleRange(numCandles - 120, numCandles + 8), // show the last <x> candles
                VisibleRangeLimit = new DoubleRange(-10, numCandles + 8), // Limit the zoom out to show never more than <x> candles
                MinimalZoomConstrain = new Java.Lang.Double(10), // limit to 10 candles width
            };

            // The listener undoes any single zoom-out to three times the width or more.
            categoryDateAxisX.SetVisibleRangeChangeListener(new VisibleChangeRangeListener());
            this.xAxis = categoryDateAxisX; // save reference to update axis marker

            // Clearing first leaves exactly one X axis, replacing either the placeholder or the
            // previous axis.
            surface.XAxes.Clear();
            surface.XAxes.Add(categoryDateAxisX);
        }

        protected override void PrepareYAxis(int precision)
        {

            // AutoRange.Always refits the Y range to the visible data, and GrowBy adds 10%
            // headroom above the highest value.
            NumericAxis numericAxisY = new NumericAxis(surface.Context)
            {
                GrowBy = new DoubleRange(0.0, 0.1),
                AutoRange = AutoRange.Always,
                LabelProvider = new ChartNumericLabelProvider(precision)
            };

            surface.YAxes.Clear();
            surface.YAxes.Add(numericAxisY);
        }

        protected override void PrepareRenderableSeries(List<Candle> candles)
        {
            // Each batch gets a new series, so earlier points are dropped. The whole batch is
            // appended in one call through ChartExtensions.
            this.dataSeries = new OhlcDataSeries<System.DateTime, double>();
            this.dataSeries.Append(candles);

            // Separate pens and brushes are used for up and down candles. The pen width is 1 dip
            // converted to device pixels for this surface's display.
            FastCandlestickRenderableSeries candleStickSeries = new FastCandlestickRenderableSeries
            {
                DataSeries = dataSeries,
                StrokeUpStyle = new SolidPenStyle(AndroidColor.ParseColor("#ff009a00"), 1.ToDip(surface.Context)),
                StrokeDownStyle = new SolidPenStyle(AndroidColor.ParseColor("#ffff0000"), 1.ToDip(surface.Context)),
                FillUpBrushStyle = new SolidBrushStyle(0x8800aa00),
                FillDownBrushStyle = new SolidBrushStyle(0x88ff0000)
            };

            // Clearing first leaves exactly one candlestick series, bound to the current
            // dataSeries.
            surface.RenderableSeries.Clear();
            surface.RenderableSeries.Add(candleStickSeries);
        }
        
        protected override void PrepareAnnotations(int precision)
        {
            // The marker shows one more decimal than the axis labels, so with precision 4 a close
            // of 1.234567 reads 1.23457. Its Y value stays at 0 until UpdateAxisMarker sets it.
            this.axisMarker = new AxisMarkerAnnotation(surface.Context)
            {
                Y1Value = 0d,
                FormattedValueProvider = new ChartFormattedValueProvider(precision + 1)
            };

            axisMarker.SetBackgroundColor(0xFF009a00.ToColor());

            this.axisMarkerLine = new HorizontalLineAnnotation(surface.Context)
            {
                Y1Value = 0d,
                Stroke = new SolidPenStyle (0xFF009a00.ToColor(), 3f)
            };

            surface.Annotations.Clear();
            surface.Annotations.Add(axisMarker);
            surface.Annotations.Add(axisMarkerLine);
        }

        protected override void PrepareModifiers()
        {
            // Modifiers survive re-preparation, and this check stops a second group being added on
            // each new batch.
            if (surface.ChartModifiers.IsEmpty) // Only for first creation
            {
                // Panning and zooming work only along X and are clipped at the data extents.
                // Receiving handled events lets each modifier in the group still get touches that
                // the other one has already handled.
                ChartModifierBase zoomPanMod = new ZoomPanModifier() { ClipModeX = ClipMode.ClipAtExtents, Direction = Direction2D.XDirection }.WithReceiveHandledEvents(true);

                ChartModifierBase cursorMod = new CursorModifier
                {
                    MarkerPlacement = Placement.Top,
                    TooltipPosition = TooltipPosition.TopRight,
                    SourceMode = SourceMode.AllVisibleSeries,
                    ShowTooltip = true,
                    UseInterpolation = false
                }.WithReceiveHandledEvents(true);

                var modifierGroup = new ModifierGroup(cursorMod, zoomPanMod);
                surface.ChartModifiers.Add(modifierGroup);
            }
        }

        /// <summary>
        /// Moves the window along with new data only while its right edge is beyond Count. Both
        /// visible ends and the upper limit then move right by one. Example: with 501 points, a
        /// visible range of 381 to 509 becomes 382 to 510. If the user has scrolled back so that
        /// the edge is at or below Count, the view stays where it is.
        /// </summary>
        protected override void ShiftVisibleRange()
        {
            IRange xAxisRangeVis = xAxis.VisibleRange;
            IRange xAxisRangeLim = xAxis.VisibleRangeLimit;

            if ((xAxis.VisibleRange.MaxAsDouble) > (dataSeries.Count))
            {
                xAxis.VisibleRange.SetMinMaxDouble(xAxisRangeVis.MinAsDouble + 1, xAxisRangeVis.MaxAsDouble + 1);
                xAxisRangeLim.SetMinMaxDouble(xAxisRangeLim.MinAsDouble, xAxisRangeLim.MaxAsDouble + 1);
            }
        }

        protected override void UpdateAxisMarker()
        {
            // Color changes are posted to the UI thread. The color depends on whether the close is
            // at or above the open, or below it.
            ThreadHelper.RunOnUIThread(() =>
            {
                AndroidColor axisMarkerAndroidColor= (this.lastCandle.Close >= this.lastCandle.Open) ? 0xFF009a00.ToColor() : 0xFFff0000.ToColor();
                this.axisMarker.SetBackgroundColor(axisMarkerAndroidColor);
                this.axisMarkerLine.Stroke = new SolidPenStyle(axisMarkerAndroidColor, 3f);
            });

            // The Y positions are set directly on the calling thread, not inside the posted
            // action.
            axisMarker.Y1Value = lastCandle.Close;
            axisMarkerLine.Y1Value = lastCandle.Close;
            
        }

        protected override void InsertLastCandle()
        {
            // Adds lastCandle as a new point, whereas UpdateLastCandle overwrites the newest
            // point's prices and keeps its time.
            this.dataSeries.Append(this.lastCandle);
        }

        protected override void UpdateLastCandle()
        {
            this.dataSeries.UpdateLast(this.lastCandle);
        }

        protected override void InvokeOnCandlesReceivedWithUpdatesSuspended(List<Candle> candles, ChartSettings settings)
        {
            // The base call and every surface change it makes happen inside SuspendUpdates, so the
            // chart redraws once, when the using block disposes the token.
            using (this.surface.SuspendUpdates())
            {
                base.OnCandlesReceivedWithUpdatesSuspended(candles, settings);
            }
        }

        protected override void InvokeOnTickReceivedWithUpdatesSuspended(Domain.Entities.Tick tick)
        {
            // Same batching for a single tick, so the candle edit, axis shift and marker move
            // appear in one redraw.
            using (this.surface.SuspendUpdates())
            {
                base.OnTickReceivedWithUpdatesSuspended(tick);
            }
        }

        protected override void InvokePrepareEmptyChartWithUpdatesSuspended()
        {
            // PrepareSurface reaches this through PrepareEmptyChart, so the empty axes are added
            // without intermediate redraws.
            using (this.surface.SuspendUpdates())
            {
                base.PrepareEmptyChartWithUpdatesSuspended();
            }
        }

        #endregion
    }

}
