namespace DravaLix.Mobile.ViewModels.Contracts
{
    /// <summary>
    /// Sender of the "TTPushData" message, which carries a live tick.
    /// </summary>
    public interface ITTPushSender
    {
    }
}
