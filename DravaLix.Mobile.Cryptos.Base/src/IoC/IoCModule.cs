/*
 * Registers three interface-to-class pairs with AddSingleton: the main tab page builder, the
 * SignalR subscription starter and the page map builder, so other code can resolve them by
 * interface.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.Cryptos.Base.Navigation;
using DravaLix.Mobile.Cryptos.Base.Services;

namespace DravaLix.Mobile.Cryptos.Base.IoC
{
    public class IoCModule : IModule
    {
        public void Register(IServiceCollection services)
        {
            services.AddSingleton<IMainTabPageBuilder, MainTabPageBuilder>();
            services.AddSingleton<ISignalRSubscriptions, SignalRSubscriptions>();
            services.AddSingleton<IFactoryPageBuilder, FactoryPageBuilder>();
        }
    }
}
