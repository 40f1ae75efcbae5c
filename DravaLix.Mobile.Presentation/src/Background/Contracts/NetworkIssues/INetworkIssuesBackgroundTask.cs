namespace DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues
{
    /// <summary>
    /// Answers "CheckNetworkStatus" messages with the matching network-issue alert.
    /// </summary>
    public interface INetworkIssuesBackgroundTask : IBackgroundTask
    {
    }
}
