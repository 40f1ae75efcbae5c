namespace DravaLix.Mobile.ViewModels.Contracts
{
    /// <summary>
    /// Sender of the chart's "ChartCandlesLoaded" and "ChartTickReceived" messages.
    /// </summary>
    public interface ILiveChartViewModel
    {
    }
}
