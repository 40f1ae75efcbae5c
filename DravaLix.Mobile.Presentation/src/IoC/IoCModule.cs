/*
 * Registers this layer's services in a dependency container, grouped by concern: configuration,
 * navigation, messaging, strategies, mappers, background tasks and alerts. Every registration is a
 * singleton, so each consumer gets the instance shared across the container. Several strategy
 * interfaces get more than one implementation, which lets a consumer receive a set of handlers
 * rather than one.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Mappers.Contracts;
using DravaLix.Mobile.Presentation.Alerts;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Services;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Listeners;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Manager;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Strategies;
using DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues;
using DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Services;
using DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Strategies;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Listeners;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Manager;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Strategies;
using DravaLix.Mobile.Presentation.Configuration;
using DravaLix.Mobile.Presentation.Events;
using DravaLix.Mobile.Presentation.Mappers.Implementations;
using DravaLix.Mobile.Presentation.Navigation;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;

namespace DravaLix.Mobile.Presentation.IoC
{
    public class IoCModule : IModule
    {
        /// <summary>
        /// Entry point of the module, called with the collection to fill. Each helper adds one
        /// group of singleton registrations.
        /// </summary>
        public void Register(IServiceCollection services)
        {
            RegisterConfiguration(services);
            RegisterNavigation(services);
            RegisterMessaging(services);
            RegisterStrategies(services);
            RegisterMappers(services);
            RegisterBackgroundTasks(services);
            RegisterServices(services);
        }

        private void RegisterConfiguration(IServiceCollection services)
        {
            services.AddSingleton<IPresentationConfiguration, PresentationConfiguration>();
        }

        /// <summary>
        /// The navigation service, page factory and router are singletons, so any state they keep
        /// lasts for the container's lifetime.
        /// </summary>
        private void RegisterNavigation(IServiceCollection services)
        {
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddSingleton<IFactoryPage, FactoryPage>();
            services.AddSingleton<IRouterService, RouterService>();
        }

        /// <summary>
        /// Messaging only forwards to the static MessagingCenter, so its subscriptions are shared
        /// no matter how many instances exist.
        /// </summary>
        private void RegisterMessaging(IServiceCollection services)
        {
            services.AddSingleton<IMessaging, Messaging>();
        }

        /// <summary>
        /// Each screen's route strategy has its own interface, so a consumer can ask for one
        /// screen's strategy by type.
        /// </summary>
        private void RegisterStrategies(IServiceCollection services)
        {
            services.AddSingleton<IMainTabRouteStrategy, MainTabRouteStrategy>();
            services.AddSingleton<IRatesTableRouteStrategy, RatesTableRouteStrategy>();
            services.AddSingleton<INewsListRouteStrategy, NewsListRouteStrategy>();
            services.AddSingleton<INewsDetailCarouselRouteStrategy, NewsDetailCarouselRouteStrategy>();
            services.AddSingleton<INewsFilterRouteStrategy, NewsFilterRouteStrategy>();
            services.AddSingleton<IRatesTableFilterRouteStrategy, RatesTableFilterRouteStrategy>();
            services.AddSingleton<ILiveChartRouteStrategy, LiveChartRouteStrategy>();
            services.AddSingleton<ICandlePeriodPickerRouteStrategy, CandlePeriodPickerRouteStrategy>();
            services.AddSingleton<ILanguageSelectorRouteStrategy, LanguageSelectorRouteStrategy>();
            services.AddSingleton<ISettingsRouteStrategy, SettingsRouteStrategy>();
            services.AddSingleton<ITermsConditionsRouteStrategy, TermsConditionsRouteStrategy>();
            services.AddSingleton<ICalendarDetailCarouselRouteStrategy, CalendarDetailCarouselRouteStrategy>();
            services.AddSingleton<ICalendarFilterRouteStrategy, CalendarFilterRouteStrategy>();

            // Four push-message strategies share ITTPushMessageStrategy, so that interface has
            // several registrations rather than one.
            services.AddSingleton<ITTPushMessageStrategy, TTPushMessageMetaConnectStrategy>();
            services.AddSingleton<ITTPushMessageStrategy, TTPushMessageMetaDisconnectStrategy>();
            services.AddSingleton<ITTPushMessageStrategy, TTPushMessageMetaSubscribeStrategy>();
            services.AddSingleton<ITTPushMessageStrategy, TTPushMessageSubscribeStrategy>();

            // Four network-issue strategies likewise share INetworkIssueStrategy.
            services.AddSingleton<INetworkIssueStrategy, NetworkNotEnabledStrategy>();
            services.AddSingleton<INetworkIssueStrategy, NetworkNotAvailableStrategy>();
            services.AddSingleton<INetworkIssueStrategy, NetworkUnknownWithRetryStrategy>();
            services.AddSingleton<INetworkIssueStrategy, NetworkUnknownStrategy>();
        }

        private void RegisterMappers(IServiceCollection services)
        {
            // ImageExtension's parameterless constructor resolves IImageResourcesMapper through
            // ServiceLocator, so this registration must be in place before XAML using that
            // extension loads.
            services.AddSingleton<IImageResourcesMapper, ImageResourcesMapper>();
            services.AddSingleton<IAnalyticsScreenMapper, AnalyticsScreenMapper>();
        }

        private void RegisterBackgroundTasks(IServiceCollection services)
        {
            // Both background tasks are registered together with the listener, manager and service
            // they pair with, all as singletons.
            services.AddSingleton<ITeletraderPushBackgroundTask, TeletraderPushBackgroundTask>();
            services.AddSingleton<ITTPushMessageListener, TTPushMessageListener>();
            services.AddSingleton<ITTPushManager, TTPushManager>();

            services.AddSingleton<INetworkIssuesBackgroundTask, NetworkIssuesBackgroundTask>();
            services.AddSingleton<INetworkIssueService, NetworkIssueService>();
        }

        private void RegisterServices(IServiceCollection services)
        {
            // The alert service is registered here alongside the others, also as a singleton.
            services.AddSingleton<IAlertService, AlertService>();
        }
    }
}
