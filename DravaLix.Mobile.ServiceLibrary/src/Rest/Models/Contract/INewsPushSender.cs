namespace DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract
{
    /// <summary>
    /// Sender of the "NewNewsPush" message.
    /// </summary>
    public interface INewsPushSender
    {
    }
}
