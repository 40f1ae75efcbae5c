using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls.LiveChart
{
    /// <summary>
    /// Where the live chart goes; the platform's renderer draws it.
    /// </summary>
    public class LiveChartViewControl : View
    {
    }
}
