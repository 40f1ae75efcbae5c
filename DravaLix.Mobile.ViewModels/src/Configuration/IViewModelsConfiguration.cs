/*
 * Read-only settings the view models draw on: rate table presets keyed by string with a default,
 * news categories, tags and page size, a CSS name, ad values, calendar countries, support
 * recipients and app languages.
 */
using System.Collections.Generic;
using DravaLix.Mobile.ViewModels.Configuration.Models;

namespace DravaLix.Mobile.ViewModels.Configuration
{
    public interface IViewModelsConfiguration
    {
        IDictionary<string, IList<string>> RatesTablePresets { get; }

        string DefaultPreset { get; }

        IEnumerable<AlgoliaCategoriesJson> NewsListAlgoliaCategories { get; }

        IEnumerable<NewsTagJson> DefaultNewsTagList { get; }

        int NewsListAlgoliaTake { get; }

        string NewsContentCssName { get; }

        string AdBannerUnitId { get; }

        int AdCounterRandom { get; }

        IEnumerable<CalendarCountryConfig> CalendarCountries { get; }

        IEnumerable<string> ContactSupportRecipients { get; }

        List<AppLanguageItem> AppLanguages { get; }
    }
}
