/*
 * Wraps the Microsoft collection in the DravaLix adapter and lets each module register into it,
 * returning the original collection for call chaining.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;

namespace Microsoft.Extensions.DependencyInjection
{
  public static class ServiceCollectionExtensions
  {
    public static IServiceCollection AddDORVEREN(this IServiceCollection services, params IModule[] modules)
    {
      var serviceCollection = new DravaLix.DependencyInjection.Standard.ServiceCollection(services);
      // Modules register in array order; an empty array adds nothing.
      foreach (IModule module in modules)
      {
        module.Register(serviceCollection);
      }
      return services;
    }
  }
}
