/*
 * Registers Convert as the IConvert implementation in the service collection.
 */
using System;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Serialization.Abstractions.Standard;

namespace DravaLix.Serialization.Standard.IoC
{
    public class IoCModule:IModule
    {
        public void Register(IServiceCollection services)
        {
            // Transient gives each resolution a new Convert, yet all share one static settings
            // object.
            services.AddTransient<IConvert, Convert>();
        }
    }                                                                 
}
