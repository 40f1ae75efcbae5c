namespace DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Events
{
    /// <summary>
    /// A subscribe or unsubscribe request queued for the push background task.
    /// </summary>
    public interface ITTPushBackgroundEvent
    {
    }
}
