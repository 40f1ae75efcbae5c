/*
 * Exposes one call that sets up the news SignalR connection.
 */
namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface INewsSignalrNotificationService
    {
        void InitializeConnection();
    }
}
