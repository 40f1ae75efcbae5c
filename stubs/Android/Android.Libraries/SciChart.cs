// Stand-in for SciChart (Android): the chart surface keeps its axes, series, annotations and
// modifiers and the data series keep their candles; nothing is drawn. No runtime licence is
// ever granted.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Modifiers;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;
using SciChart.Drawing.Common;

namespace SciChart.Charting
{
    public enum ClipMode
    {
        None,
        ClipAtExtents
    }

    public enum Direction2D
    {
        XDirection,
        YDirection,
        XyDirection
    }
}

namespace SciChart.Charting.Visuals
{
    public class SciChartSurface : Android.Views.ViewGroup
    {
        public SciChartSurface(Context context) : base(context)
        {
        }

        public List<IAxis> XAxes { get; } = new List<IAxis>();

        public List<IAxis> YAxes { get; } = new List<IAxis>();

        public List<IRenderableSeries> RenderableSeries { get; } = new List<IRenderableSeries>();

        public List<IAnnotation> Annotations { get; } = new List<IAnnotation>();

        public ChartModifierCollection ChartModifiers { get; } = new ChartModifierCollection();

        public int SuspendCount { get; private set; }

        /// <summary>What the chart would draw: the candles (how many, the first and the last) and the price marker.</summary>
        public override string ContentDescription
        {
            get
            {
                var candles = RenderableSeries.OfType<FastCandlestickRenderableSeries>().Select(r => r.DataSeries).OfType<ICandles>().FirstOrDefault();
                var marker = Annotations.OfType<AxisMarkerAnnotation>().FirstOrDefault();
                var price = marker == null ? "" : "; price " + (marker.FormattedValueProvider?.FormatValueFormatted(new AxisInfo(new Java.Lang.Double(marker.Y1Value)))?.ToString() ?? marker.Y1Value.ToString());
                return candles == null || candles.Count == 0 ? "chart: no candles" + price
                    : $"chart: {candles.Count} candles, first {candles.Candle(0)}, last {candles.Candle(candles.Count - 1)}{price}";
            }
        }

        /// <summary>
        /// Throws on every call, whatever the key; SciChart takes the key and licenses the charts
        /// with it.
        /// </summary>
        public static void SetRuntimeLicenseKey(string key) =>
            throw new InvalidOperationException("No SciChart runtime licence is granted here.");

        /// <summary>
        /// Only counts: disposing the returned object lowers the count, and nothing is held back or
        /// redrawn. SciChart's suspender holds off redrawing until it is disposed, then redraws.
        /// </summary>
        public IDisposable SuspendUpdates()
        {
            SuspendCount++;
            return new Resume(this);
        }

        private class Resume : IDisposable
        {
            private readonly SciChartSurface surface;

            public Resume(SciChartSurface surface) => this.surface = surface;

            public void Dispose() => surface.SuspendCount--;
        }
    }
}

namespace SciChart.Data.Model
{
    public interface IRange
    {
        Java.Lang.IComparable Min { get; }
        Java.Lang.IComparable Max { get; }
        double MinAsDouble { get; }
        double MaxAsDouble { get; }
        void SetMinMaxForced(Java.Lang.IComparable min, Java.Lang.IComparable max);
        void SetMinMaxDouble(double min, double max);
    }

    public class DoubleRange : Java.Lang.Object, IRange
    {
        public DoubleRange(double min, double max) => SetMinMaxDouble(min, max);

        public double MinAsDouble { get; private set; }
        public double MaxAsDouble { get; private set; }
        public Java.Lang.IComparable Min => new Java.Lang.Double(MinAsDouble);
        public Java.Lang.IComparable Max => new Java.Lang.Double(MaxAsDouble);
        public double Diff => MaxAsDouble - MinAsDouble;

        public void SetMinMaxDouble(double min, double max)
        {
            MinAsDouble = min;
            MaxAsDouble = max;
        }

        public void SetMinMaxForced(Java.Lang.IComparable min, Java.Lang.IComparable max) =>
            SetMinMaxDouble((double)(Java.Lang.Double)min, (double)(Java.Lang.Double)max);
    }
}

namespace SciChart.Charting.Visuals.Axes
{
    public enum AutoRange
    {
        Once,
        Always,
        Never
    }

    public interface IAxisCore
    {
        IRange VisibleRange { get; }
    }

    public interface IAxis : IAxisCore
    {
    }

    public interface IVisibleRangeChangeListener
    {
        void OnVisibleRangeChanged(IAxisCore axis, IRange oldRange, IRange newRange, bool isAnimating);
    }

    public class AxisInfo : Java.Lang.Object
    {
        public AxisInfo(Java.Lang.IComparable dataValue) => DataValue = dataValue;

        public Java.Lang.IComparable DataValue { get; }
    }

    public abstract class AxisBase : Android.Views.View, IAxis
    {
        private IRange visibleRange = new DoubleRange(0, 10);
        private IVisibleRangeChangeListener listener;

        protected AxisBase(Context context) : base(context)
        {
        }

        public bool DrawLabels { get; set; } = true;
        /// <summary>
        /// GrowBy, VisibleRangeLimit and MinimalZoomConstrain are only stored here, and
        /// VisibleRange is never grown or clamped by them; SciChart applies them when it computes
        /// the axis range.
        /// </summary>
        public IRange GrowBy { get; set; }
        public IRange VisibleRangeLimit { get; set; }
        public Java.Lang.IComparable MinimalZoomConstrain { get; set; }

        public IRange VisibleRange
        {
            get => visibleRange;
            set
            {
                var old = visibleRange;
                visibleRange = value;
                // Raised on every assignment, with isAnimating always false.
                listener?.OnVisibleRangeChanged(this, old, value, false);
            }
        }

        public void SetVisibleRangeChangeListener(IVisibleRangeChangeListener listener) => this.listener = listener;
    }

    public class CategoryDateAxis : AxisBase
    {
        public CategoryDateAxis(Context context) : base(context)
        {
        }
    }

    public class NumericAxis : AxisBase
    {
        public NumericAxis(Context context) : base(context)
        {
        }

        /// <summary>
        /// Stored only; VisibleRange never follows the data here, whatever the mode, whereas
        /// SciChart recomputes it from the series when AutoRange asks.
        /// </summary>
        public AutoRange AutoRange { get; set; }

        public Numerics.LabelProviders.NumericLabelProvider LabelProvider { get; set; }
    }
}

namespace SciChart.Charting.Numerics.LabelProviders
{
    public class NumericLabelProvider : Java.Lang.Object
    {
        public virtual Java.Lang.ICharSequence FormatLabelFormatted(Java.Lang.IComparable dataValue) => new Java.Lang.String(dataValue?.ToString());

        public virtual Java.Lang.ICharSequence FormatCursorLabelFormatted(Java.Lang.IComparable dataValue) => FormatLabelFormatted(dataValue);
    }
}

namespace SciChart.Drawing.Common
{
    public abstract class PenStyle : Java.Lang.Object
    {
    }

    public abstract class BrushStyle : Java.Lang.Object
    {
    }

    public class SolidPenStyle : PenStyle
    {
        public SolidPenStyle(Android.Graphics.Color color, float thickness)
        {
            Color = color;
            Thickness = thickness;
        }

        public Android.Graphics.Color Color { get; }

        public float Thickness { get; }
    }

    public class SolidBrushStyle : BrushStyle
    {
        public SolidBrushStyle(uint color) => Color = color;

        public uint Color { get; }
    }
}

namespace SciChart.Charting.Visuals.Annotations
{
    public interface IAnnotation
    {
    }

    public interface IFormattedValueProvider
    {
        Java.Lang.ICharSequence FormatValueFormatted(AxisInfo axisInfo);
    }

    public class AxisMarkerAnnotation : Android.Views.View, IAnnotation
    {
        public AxisMarkerAnnotation(Context context) : base(context)
        {
        }

        public double Y1Value { get; set; }

        public IFormattedValueProvider FormattedValueProvider { get; set; }
    }

    public class HorizontalLineAnnotation : Android.Views.View, IAnnotation
    {
        public HorizontalLineAnnotation(Context context) : base(context)
        {
        }

        public double Y1Value { get; set; }

        public PenStyle Stroke { get; set; }
    }
}

namespace SciChart.Charting.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
    }

    public class FastCandlestickRenderableSeries : Java.Lang.Object, IRenderableSeries
    {
        public IDataSeries DataSeries { get; set; }
        public PenStyle StrokeUpStyle { get; set; }
        public PenStyle StrokeDownStyle { get; set; }
        public BrushStyle FillUpBrushStyle { get; set; }
        public BrushStyle FillDownBrushStyle { get; set; }
    }
}

namespace SciChart.Charting.Model.DataSeries
{
    public interface IDataSeries
    {
        int Count { get; }
    }

    /// <summary>A candle as the screen stand-in prints it.</summary>
    internal interface ICandles
    {
        int Count { get; }

        string Candle(int index);
    }

    /// <summary>Open, high, low and close values by x value, in the order appended.</summary>
    public class OhlcDataSeries<TX, TY> : Java.Lang.Object, IDataSeries, ICandles
    {
        string ICandles.Candle(int index) =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm} o {1} h {2} l {3} c {4}", XValues[index], OpenValues[index], HighValues[index], LowValues[index], CloseValues[index]);

        public List<TX> XValues { get; } = new List<TX>();
        public List<TY> OpenValues { get; } = new List<TY>();
        public List<TY> HighValues { get; } = new List<TY>();
        public List<TY> LowValues { get; } = new List<TY>();
        public List<TY> CloseValues { get; } = new List<TY>();

        public int Count => XValues.Count;

        /// <summary>
        /// Only adds to the lists; nothing is drawn or refreshed, whereas SciChart redraws the
        /// chart that shows the series.
        /// </summary>
        public void Append(TX x, TY open, TY high, TY low, TY close)
        {
            XValues.Add(x);
            OpenValues.Add(open);
            HighValues.Add(high);
            LowValues.Add(low);
            CloseValues.Add(close);
        }

        public void Append(IEnumerable<TX> x, IEnumerable<TY> open, IEnumerable<TY> high, IEnumerable<TY> low, IEnumerable<TY> close)
        {
            XValues.AddRange(x);
            OpenValues.AddRange(open);
            HighValues.AddRange(high);
            LowValues.AddRange(low);
            CloseValues.AddRange(close);
        }

        public void Update(int index, TY open, TY high, TY low, TY close)
        {
            OpenValues[index] = open;
            HighValues[index] = high;
            LowValues[index] = low;
            CloseValues[index] = close;
        }
    }
}

namespace SciChart.Charting.Modifiers
{
    public interface IChartModifier
    {
    }

    public enum Placement { Top, Bottom }

    public enum TooltipPosition { TopRight, TopLeft }

    public enum SourceMode { AllVisibleSeries, AllSeries }

    public class ChartModifierBase : Java.Lang.Object, IChartModifier
    {
        public bool ReceiveHandledEvents { get; private set; }

        public void SetReceiveHandledEvents(bool receiveHandledEvents) => ReceiveHandledEvents = receiveHandledEvents;
    }

    public class ZoomPanModifier : ChartModifierBase
    {
        public ClipMode ClipModeX { get; set; }
        public Direction2D Direction { get; set; }
    }

    public class CursorModifier : ChartModifierBase
    {
        public Placement MarkerPlacement { get; set; }
        public TooltipPosition TooltipPosition { get; set; }
        public SourceMode SourceMode { get; set; }
        public bool ShowTooltip { get; set; }
        public bool UseInterpolation { get; set; }
    }

    public class ModifierGroup : ChartModifierBase
    {
        public ModifierGroup(params IChartModifier[] childModifiers) => ChildModifiers = childModifiers.ToList();

        public List<IChartModifier> ChildModifiers { get; }
    }

    public class ChartModifierCollection : List<IChartModifier>
    {
        public bool IsEmpty => Count == 0;
    }
}
