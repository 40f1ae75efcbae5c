/*
 * Lists the modules that build the Forex Android app's container, with this app's own module last
 * so that its AppManager is the one resolved for IAppManager.
 */
namespace DravaLix.Mobile.Forex.Droid.IoC
{
    using System.Collections.Generic;

    #region DravaLix.DependencyInjection
    using DravaLix.DependencyInjection.Abstractions.Standard;
    #endregion

    #region DravaLix.Mobile.Forex
    using DravaLix.Mobile.Base.Droid.Services.Contracts;
    using DravaLix.Mobile.Forex.Droid.Services.Implementations;
    #endregion

    public static class IoCModuleRegistration
    {
        public static List<IModule> Register()
        {
            // Shared base modules come first and this Android module last; each call builds fresh
            // module instances.
            return new List<IModule>
            {
                new DravaLix.Mobile.Base.Droid.IoC.IoCModule(),
                new DravaLix.Mobile.Forex.Base.IoC.IoCModule(),
                new IoCModule()
            };
        }
    }

    public class IoCModule : IModule
    {
        /// <summary>
        /// Transient, so each resolve of IAppManager creates a new AppManager.
        /// </summary>
        public void Register(IServiceCollection services) => services.AddTransient<IAppManager, AppManager>();
    }
}
