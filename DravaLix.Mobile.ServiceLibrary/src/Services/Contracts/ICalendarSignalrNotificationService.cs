/*
 * Exposes one call that sets up the calendar SignalR connection.
 */
namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface ICalendarSignalrNotificationService
    {
        void InitializeConnection();
    }
}
