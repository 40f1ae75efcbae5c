/*
 * Initialize starts the news notification connection by resolving INewsSignalrNotificationService
 * from the global ServiceLocator.
 */
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;

namespace DravaLix.Mobile.Cryptos.Base.Services
{
    public class SignalRSubscriptions : ISignalRSubscriptions
    {
        public void Initialize()
        {
            ServiceLocator.Resolve<INewsSignalrNotificationService>().InitializeConnection();
        }
    }
}
