using System;
using DravaLix.DependencyInjection.Abstractions.Standard;
using Microsoft.Extensions.DependencyInjection;

namespace DravaLix.Mobile.Framework.IoC
{
    /// <summary>
    /// One container for the whole app, built from the modules in the order given, so a later
    /// module's registration wins.
    /// </summary>
    public static class ServiceLocator
    {
        private static IServiceProvider serviceProvider;

        public static void Register(params IModule[] modules)
        {
            serviceProvider = new Microsoft.Extensions.DependencyInjection.ServiceCollection()
                .AddDORVEREN(modules)
                .BuildServiceProvider();
        }

        public static T Resolve<T>()
        {
            return serviceProvider.GetRequiredService<T>();
        }

        /// <summary>
        /// Returns null for a type that is not registered.
        /// </summary>
        public static object Resolve(Type type)
        {
            return serviceProvider.GetService(type);
        }
    }
}
