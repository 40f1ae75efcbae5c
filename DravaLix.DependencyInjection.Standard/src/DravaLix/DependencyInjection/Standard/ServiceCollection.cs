/*
 * Forwards each registration to a wrapped Microsoft.Extensions.DependencyInjection collection, so
 * entries added through the DravaLix interface end up in that collection; the class keeps no state
 * besides the wrapped reference.
 */
using Microsoft.Extensions.DependencyInjection;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;
using System;

namespace DravaLix.DependencyInjection.Standard
{
  /// <summary>
  /// Implementation of <see cref="DravaLix.DependencyInjection.Abstractions.Standard.IServiceCollection"/> as an adapter to the .NET Core 
  /// equivalent, to avoid setting a dependency to a specific Core framework
  /// and be able to use this interface in our domain definitions.
  /// </summary>
  public class ServiceCollection : DravaLix.DependencyInjection.Abstractions.Standard.IServiceCollection
  {
    /// <summary>
    /// Fully qualified because both imported namespaces define an IServiceCollection; this is the
    /// Microsoft one that receives every registration.
    /// </summary>
    private readonly Microsoft.Extensions.DependencyInjection.IServiceCollection iServiceCollection;

    public ServiceCollection(Microsoft.Extensions.DependencyInjection.IServiceCollection iServiceCollection)
    {
      this.iServiceCollection = Guard.ArgumentNotNullAndReturn(iServiceCollection, nameof(iServiceCollection));
    }

    /// <summary>
    /// The generic constraints make the compiler reject an implementation not assignable to the
    /// service type, which the Type-based overloads cannot do.
    /// </summary>
    public void AddTransient<TService, TImplementation>()
      where TService : class
      where TImplementation : class, TService
    {
      iServiceCollection.AddTransient<TService, TImplementation>();
    }

    /// <summary>
    /// This method does not check that implementationType implements serviceType before passing
    /// both on.
    /// </summary>
    public void AddTransient(Type serviceType, Type implementationType)
    {
      iServiceCollection.AddTransient(serviceType, implementationType);
    }

    public void AddSingleton<TService, TImplementation>()
      where TService : class
      where TImplementation : class, TService
    {
      iServiceCollection.AddSingleton<TService, TImplementation>();
    }

    /// <summary>
    /// Singleton lifetime gives one instance per container, compared with one per scope for
    /// AddScoped and a new one per resolution for AddTransient.
    /// </summary>
    public void AddSingleton(Type serviceType, Type implementationType)
    {
      iServiceCollection.AddSingleton(serviceType, implementationType);
    }

    public void AddScoped<TService, TImplementation>()
      where TService : class
      where TImplementation : class, TService
    {
      iServiceCollection.AddScoped<TService, TImplementation>();
    }

    public void AddScoped(Type serviceType, Type implementationType)
    {
      iServiceCollection.AddScoped(serviceType, implementationType);
    }
  }
}
