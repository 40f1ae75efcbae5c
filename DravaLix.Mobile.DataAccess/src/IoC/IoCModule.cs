/*
 * Registers the data-access layer with the dependency container: the database configuration, the
 * local database factory, four entity mappers and four local-database repositories. Every
 * registration is a singleton, so each contract resolves to one shared instance for the
 * container's lifetime. Register is the only public entry and runs the groups in a fixed sequence.
 */
using DravaLix.Mobile.Database.Implementations;
using DravaLix.Mobile.DataAccess.Configuration;
using DravaLix.Mobile.DataAccess.Database.Factory;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.DataAccess.Mappers.Implementations;
using DravaLix.Mobile.DataAccess.RepositoryImplementations;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.DependencyInjection.Abstractions.Standard;

namespace DravaLix.Mobile.DataAccess.IoC
{
    public class IoCModule : IModule
    {
        /// <summary>
        /// Runs the four groups in sequence: configuration, then factories, then mappers, then
        /// repositories.
        /// </summary>
        public void Register(IServiceCollection services)
        {
            RegisterConfiguration(services);
            RegisterFactories(services);
            RegisterMappers(services);
            RegisterRepositories(services);
        }

        private void RegisterConfiguration(IServiceCollection services)
        {
            // Resolving DatabaseConfiguration needs an IConfiguration registration, and this
            // module does not add one.
            services.AddSingleton<IDatabaseConfiguration, DatabaseConfiguration>();
        }

        private void RegisterFactories(IServiceCollection services)
        {
            services.AddSingleton<ILocalDatabaseFactory, LocalDatabaseFactory>();
        }

        private void RegisterMappers(IServiceCollection services)
        {
            // CalendarFilterDbMapper takes an IConvert in its constructor, and this module does
            // not register one.
            services.AddSingleton<IAssetDbMapper, AssetDbMapper>();
            services.AddSingleton<ISubscribedEventDbMapper, SubscribedEventDbMapper>();
            services.AddSingleton<ICalendarFilterDbMapper, CalendarFilterDbMapper>();
            services.AddSingleton<ISettingsDbMapper, SettingsDbMapper>();
        }

        private void RegisterRepositories(IServiceCollection services)
        {
            // Each repository contract maps to one implementation, and all consumers share that
            // single instance.
            services.AddSingleton<IAssetLocalDatabase, AssetLocalDatabase>();
            services.AddSingleton<ISubscribedEventLocalDatabase, SubscribedEventLocalDatabase>();
            services.AddSingleton<ICalendarFilterLocalDatabase, CalendarFilterLocalDatabase>();
            services.AddSingleton<ISettingsLocalDatabase, SettingsLocalDatabase>();
        }
    }
}
