/*
 * Starts the calendar SignalR notification connection and then the news one. Each service is
 * resolved from the static service locator when Initialize runs, not through the constructor.
 */
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;

namespace DravaLix.Mobile.Forex.Base.Services
{
    public class SignalRSubscriptions : ISignalRSubscriptions
    {
        public void Initialize()
        {
            ServiceLocator
                .Resolve<ICalendarSignalrNotificationService>()
                .InitializeConnection();

            ServiceLocator
                .Resolve<INewsSignalrNotificationService>()
                .InitializeConnection();
        }
    }
}
