/*
 * A unit of service registrations, added through one Register call.
 */
namespace DravaLix.DependencyInjection.Abstractions.Standard
{
    public interface IModule
    {
        void Register(IServiceCollection services);
    }
}
