/*
 * Registers this library's configuration wrappers, REST clients, response mappers and services
 * with the container through IModule.Register. The three configuration wrappers take an
 * IConfiguration, which MobileConfiguration supplies. Configuration types and mappers use
 * AddSingleton; REST clients use AddTransient.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.DataAccess.RepositoryImplementations;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Configuration.Implementation;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Implementations;

namespace DravaLix.Mobile.ServiceLibrary.IoC
{
    public class IoCModule : IModule
    {
        #region IModule impelmentations.

        /// <summary>
        /// Calls the four private helpers in a fixed order; each helper only adds registrations, so
        /// a new type belongs in the helper for its layer.
        /// </summary>
        public void Register(IServiceCollection services)
        {
            RegisterConfiguration(services);

            RegisterRest(services);

            RegisterMappers(services);

            RegisterServices(services);
        }

        #endregion

        #region Private methods.

        private void RegisterConfiguration(IServiceCollection services)
        {
            services.AddSingleton<IRestConfiguration, RestConfiguration>();
            services.AddSingleton<IAppConfiguration, AppConfiguration>();
            // This is the IConfiguration that RestConfiguration, AppConfiguration and
            // SignalsNotificationConfiguration take in their constructors, so replacing it changes
            // where all their settings are read from.
            services.AddSingleton<DravaLix.Configuration.Abstractions.Standard.IConfiguration, MobileConfiguration>();
            services.AddSingleton<ISignalsNotificationConfiguration, SignalsNotificationConfiguration>();
        }

        private void RegisterRest(IServiceCollection services)
        {
            // Registered as transient, unlike the mappers and configuration types, which are
            // singletons.
            services.AddTransient<IAssetRest, AssetRest>();
            services.AddTransient<IPostRest, PostRest>();
            services.AddTransient<IPushTokenRest, PushTokenRest>();
            services.AddTransient<ICandleStickRest, CandleStickRest>();
            services.AddTransient<ITokenI3Rest, TokenI3Rest>();
            services.AddTransient<ICalendarRest, CalendarRest>();
            // ITagService, a contract from Services.Contracts, is registered in this REST helper,
            // also as transient.
            services.AddTransient<ITagService, TagService>();
        }

        private void RegisterMappers(IServiceCollection services)
        {
            // Mappers convert REST response models, raw strings or filter DTOs into domain values,
            // and all of them are singletons.
            services.AddSingleton<IAssetResponseMapper, AssetResponseMapper>();
            services.AddSingleton<ICandleStickResponseMapper, CandleStickResponseMapper>();
            services.AddSingleton<ICandleStickFilterMapper, CandleStickFilterMapper>();
            services.AddSingleton<IPostResponseMapper, PostResponseMapper>();
            services.AddSingleton<IPushTokenResponseMapper, PushTokenResponseMapper>();
            services.AddSingleton<ITokenI3ResponseMapper, TokenI3ResponseMapper>();
            services.AddSingleton<IEventDateResponseMapper, EventDateResponseMapper>();
            services.AddSingleton<IEventResponseMapper, EventResponseMapper>();
            services.AddSingleton<ISubscribedEventMapper, SubscribedEventMapper>();
            services.AddSingleton<ITagResponseMapper, TagResponseMapper>();
        }

        private void RegisterServices(IServiceCollection services)
        {
            services.AddTransient<IPushTokenService, PushTokenService>();
            services.AddTransient<IAssetService, AssetService>();
            services.AddTransient<IPostService, PostService>();
            services.AddTransient<ICandleStickService, CandleStickService>();
            // Lifetimes are mixed here: the etag, user configuration, both SignalR notification
            // services, subscribed-event notifications, ads and resources are singletons, while
            // the push token, asset, post, candle, calendar and GDPR services are transient.
            services.AddSingleton<IEtagService, EtagService>();
            services.AddSingleton<IUserConfigurationService, UserConfigurationService>();
            services.AddSingleton<INewsSignalrNotificationService, NewsSignalrNotificationService>();
            services.AddSingleton<ICalendarSignalrNotificationService, CalendarSignalrNotificationService>();
            services.AddSingleton<ICalendarSubscribedEventNotificationService, CalendarSubscribedEventNotificationService>();
            services.AddTransient<ICalendarService, CalendarService>();
            services.AddTransient<IGDPRLicenseService, GDPRLicenseService>();
            services.AddSingleton<IAdService, AdService>();
            // IMasterDataRest, a REST contract, is registered in this services helper as a
            // singleton, whereas the REST clients in RegisterRest are transient.
            services.AddSingleton<IMasterDataRest, MasterDataRest>();
            services.AddSingleton<IAppResourceManager, AppResourceManager>();
        }
        #endregion
    }
}
