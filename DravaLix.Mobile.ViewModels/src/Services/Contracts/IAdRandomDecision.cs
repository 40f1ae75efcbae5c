namespace DravaLix.Mobile.ViewModels.Services.Contracts
{
    /// <summary>
    /// Decides, one call at a time, whether an ad is shown.
    /// </summary>
    public interface IAdRandomDecision
    {
        bool Next();
    }
}
