/*
 * Stops a chart axis from zooming out in one step to three times its previous width or more by
 * restoring the old range.
 */
using SciChart.Charting.Visuals.Axes;
using SciChart.Data.Model;

namespace DravaLix.Mobile.Base.Droid.Listeners
{

    public class VisibleChangeRangeListener : Java.Lang.Object, IVisibleRangeChangeListener
    {
        public void OnVisibleRangeChanged(IAxisCore axis, IRange oldRange, IRange newRange, bool isAnimating)
        {
            // Example: a width of 40 that grows to 120 or more snaps back to the old range, while
            // a change from 40 to 119 is kept. Both ranges are read as DoubleRange.
            if (oldRange != null && newRange != null && (newRange as DoubleRange).Diff >= 3.0 * (oldRange as DoubleRange).Diff)
            {
                axis.VisibleRange.SetMinMaxForced(oldRange.Min, oldRange.Max);
            }
        }
    }

}
