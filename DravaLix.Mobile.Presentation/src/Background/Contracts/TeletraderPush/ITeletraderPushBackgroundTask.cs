namespace DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush
{
    /// <summary>
    /// Keeps the live-price push connection for the assets the screens ask for.
    /// </summary>
    public interface ITeletraderPushBackgroundTask : IBackgroundTask
    {
    }
}
