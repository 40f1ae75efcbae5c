/*
 * Binds three contracts to their implementations, each as a singleton, so every resolve from the
 * container returns the same shared instance.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.Forex.Base.Navigation;
using DravaLix.Mobile.Forex.Base.Services;

namespace DravaLix.Mobile.Forex.Base.IoC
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
