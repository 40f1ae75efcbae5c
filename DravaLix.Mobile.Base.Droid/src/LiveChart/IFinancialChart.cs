/*
 * An Android chart contract that extends the shared financial chart base with building a SciChart
 * surface for a given context.
 */
using Android.Content;
using DravaLix.Mobile.Presentation.Controls.LiveChart;
using SciChart.Charting.Visuals;

namespace DravaLix.Mobile.Base.Droid.LiveChart
{
    public interface IFinancialChart : IFinancialChartBase
    {
        SciChartSurface PrepareSurface(Context context);
    }
}
