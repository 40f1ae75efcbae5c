/*
 * Registers one shared logger, which CalendarFilterView resolves through ServiceLocator.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Logging;

namespace DravaLix.Mobile.Framework.IoC
{
    public class IoCModule : IModule
    {
        public void Register(IServiceCollection services)
        {
            services.AddSingleton<ILogger, Logger>();
        }
    }
}
