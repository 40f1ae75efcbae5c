/*
 * The registration contract that IModule.Register fills. Each lifetime, transient, singleton or
 * scoped, comes in two forms: a generic one whose constraints demand a class implementing the
 * service, and a Type form with no such compile-time check.
 */
using System;

namespace DravaLix.DependencyInjection.Abstractions.Standard
{
    public interface IServiceCollection
    {
        void AddTransient<TService, TImplementation>()
          where TService : class
          where TImplementation : class, TService;

        void AddTransient(Type serviceType, Type implementationType);

        void AddSingleton<TService, TImplementation>()
          where TService : class
          where TImplementation : class, TService;

        void AddSingleton(Type serviceType, Type implementationType);

        void AddScoped<TService, TImplementation>()
          where TService : class
          where TImplementation : class, TService;

        void AddScoped(Type serviceType, Type implementationType);
    }
}
