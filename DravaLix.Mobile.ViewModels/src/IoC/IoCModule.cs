/*
 * Adds this assembly's configuration, view models, mappers and services to an IServiceCollection.
 * Register runs four private groups, one after another. Configuration, mappers and services are
 * registered as singletons, as are the long-lived view models, so those instances and their state
 * are shared for the container's lifetime. Detail, filter, chart, selector and similar view models
 * are transient, so each resolve builds a new instance with fresh state. TagModelMapper depends on
 * IViewModelsConfiguration, so both must be registered in the same collection.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Mappers.Implementations;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Mobile.ViewModels.Services.Implementations;
using DravaLix.Mobile.ViewModels.ViewModels;

namespace DravaLix.Mobile.ViewModels.IoC
{
    public class IoCModule : IModule
    {
        public void Register(IServiceCollection services)
        {
            RegisterConfiguration(services);
            RegisterViewModels(services);
            RegisterMappers(services);
            RegisterServices(services);
        }

        private void RegisterConfiguration(IServiceCollection services)
        {
            // A singleton, so every consumer shares one instance. It holds no cached data, so
            // settings are still read again on each property access.
            services.AddSingleton<IViewModelsConfiguration, ViewModelsConfiguration>();
        }

        private void RegisterViewModels(IServiceCollection services)
        {
            // View models are registered against their own concrete types, so consumers resolve
            // them by class, not by an interface. A singleton here keeps one instance, and its
            // state, for the container's lifetime.
            services.AddSingleton<MainTabViewModel, MainTabViewModel>();

            services.AddSingleton<NewsListViewModel, NewsListViewModel>();
            // A transient registration builds a new instance on every resolve, so this view model
            // never carries state from an earlier use.
            services.AddTransient<NewsDetailCarouselViewModel, NewsDetailCarouselViewModel>();
            services.AddTransient<NewsFilterViewModel, NewsFilterViewModel>();

            services.AddSingleton<RatesTableViewModel, RatesTableViewModel>();
            services.AddSingleton<SettingsViewModel, SettingsViewModel>();
            services.AddTransient<LiveChartViewModel, LiveChartViewModel>();
            services.AddTransient<RatesTableFilterViewModel, RatesTableFilterViewModel>();
            services.AddSingleton<CandlePeriodPickerViewModel, CandlePeriodPickerViewModel>();
            services.AddSingleton<CalendarListViewModel, CalendarListViewModel>();
            services.AddSingleton<CalendarNowViewModel, CalendarNowViewModel>();
            services.AddSingleton<CalendarTodayViewModel, CalendarTodayViewModel>();
            services.AddSingleton<CalendarTomorrowViewModel, CalendarTomorrowViewModel>();
            services.AddSingleton<CalendarThisWeekViewModel, CalendarThisWeekViewModel>();
            services.AddSingleton<TermsConditionsViewModel, TermsConditionsViewModel>();
            services.AddTransient<CalendarDetailCarouselViewModel, CalendarDetailCarouselViewModel>();
            services.AddTransient<CalendarFilterViewModel, CalendarFilterViewModel>();
            services.AddTransient<LanguageSelectorViewModel, LanguageSelectorViewModel>();
        }

        private void RegisterMappers(IServiceCollection services)
        {
            // Mappers are singletons. The ones shown keep only readonly references, so one
            // instance can serve every caller.
            services.AddSingleton<ITTPushResponseMapper, TTPushResponseMapper>();
            services.AddSingleton<ITickModelMapper, TickModelMapper>();
            services.AddSingleton<ICandlePeriodTypeMapper, CandlePeriodTypeMapper>();
            services.AddSingleton<IAssetFilterMapper, AssetFilterMapper>();
            services.AddSingleton<INewsModelMapper, NewsModelMapper>();
            services.AddSingleton<ITagModelMapper, TagModelMapper>();
            services.AddSingleton<IEventDateModelMapper, EventDateModelMapper>();
            services.AddSingleton<ICountryFilterMapper, CountryFilterMapper>();
            services.AddSingleton<ICalendarFilterMapper, CalendarFilterMapper>();
        }

        private void RegisterServices(IServiceCollection services)
        {
            // Each service is bound once, as a singleton, to the implementation named here.
            services.AddSingleton<IAdRandomDecision, FiveFactorInHundredRandomDecision>();
            services.AddSingleton<IHtmlStylerService, HtmlStylerService>();
            services.AddSingleton<INetworkIssueUIService, NetworkIssueUIService>();
        }
    }
}
