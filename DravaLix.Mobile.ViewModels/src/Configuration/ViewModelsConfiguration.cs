/*
 * Gives view models their settings by reading named values from the injected IConfiguration. Each
 * value is read under a key built with nameof, which is usually the property's own name. Plain
 * strings and ints are returned as they are. JSON text is passed to IConvert and deserialized into
 * the configuration models. Nothing is cached, so every property read fetches the value again and,
 * where needed, deserializes it again. Some getters also reshape the result: presets are taken out
 * of their wrapper, calendar countries are sorted by code, and support recipients are split on
 * semicolons.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;
using System.Collections.Generic;
using System.Linq;

namespace DravaLix.Mobile.ViewModels.Configuration
{
    public class ViewModelsConfiguration : IViewModelsConfiguration
	{
		private readonly IConfiguration iConfiguration;
		private readonly IConvert iConvert;

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewModelsConfiguration"/> class.
		/// </summary>
		/// <param name="iConfiguration">IoC configuration.</param>
		/// <param name="iConvert">Type converter/serializer.</param>
		public ViewModelsConfiguration(IConfiguration iConfiguration, IConvert iConvert)
		{
			this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
			this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
		}

        /// <summary>
        /// Gets Ratestable Presets
        /// </summary>
        public IDictionary<string, IList<string>> RatesTablePresets
        {
            get
            {
                IDictionary<string, IList<string>> presets = null;

                // The key here is the wrapper type's name, "RatesTablePresetsJson", not the
                // property name, so the stored setting must use that name.
                string configuration = this.iConfiguration.GetValue<string>(nameof(RatesTablePresetsJson));
                RatesTablePresetsJson ratesTablePresetsJson = this.iConvert.DeserializeObject<RatesTablePresetsJson>(configuration);

                // If deserialization yields no wrapper, presets stays null and the getter returns
                // null, not an empty dictionary.
                if (ratesTablePresetsJson != null)
				{
					presets = ratesTablePresetsJson.Presets;
                }

                return presets;
            }
        }

		/// <summary>
		/// Gets Ratestable Default Preset
		/// </summary>
		public string DefaultPreset
		{
			get
			{
				return iConfiguration.GetValue<string>(nameof(DefaultPreset));
			}
		}

        /// <summary>
        /// Get new list algolia categories
        /// </summary>
        public IEnumerable<AlgoliaCategoriesJson> NewsListAlgoliaCategories
        {
            get
            {
                string configuration = iConfiguration.GetValue<string>(nameof(NewsListAlgoliaCategories));
                // Whatever IConvert returns is passed straight through, null included.
                return iConvert.DeserializeObject<IEnumerable<AlgoliaCategoriesJson>>(configuration);
            }
        }

        public IEnumerable<NewsTagJson> DefaultNewsTagList
        {
            get
            {
                // TagModelMapper.GetOrder reads this property on every tag it converts, so the
                // list is fetched and deserialized again for each tag.
                string configuration = iConfiguration.GetValue<string>(nameof(DefaultNewsTagList));
                return iConvert.DeserializeObject<IEnumerable<NewsTagJson>>(configuration);
            }
        }

        /// <summary>
        /// Get new list algolia take
        /// </summary>
        public int NewsListAlgoliaTake
        {
            get
            {
                return iConfiguration.GetValue<int>(nameof(NewsListAlgoliaTake));
            }
        }

        /// <summary>
        /// Get news detail css file
        /// </summary>
        public string NewsContentCssName
        {
            get
            {
                return iConfiguration.GetValue<string>(nameof(NewsContentCssName));
            }
        }

        /// <summary>
        /// Get ad banner unit id
        /// </summary>
        public string AdBannerUnitId
        {
            get
            {
                return iConfiguration.GetValue<string>(nameof(AdBannerUnitId));
            }
        }

        /// <summary>
        /// Get ad random
        /// </summary>
        public int AdCounterRandom
        {
            get
            {
                return iConfiguration.GetValue<int>(nameof(AdCounterRandom));
            }
        }

        /// <summary>
        /// Gets calendar countries
        /// </summary>
        public IEnumerable<CalendarCountryConfig> CalendarCountries
        {
            get
            {
                string configuration = iConfiguration.GetValue<string>(nameof(CalendarCountries));
                IEnumerable<CalendarCountryConfig> calendarCountries = iConvert.DeserializeObject<IEnumerable<CalendarCountryConfig>>(configuration);
                // A null list stays null. x?.Code lets null entries through with a null key, which
                // the default string comparer sorts first. OrderBy is deferred, so the sort runs
                // when the caller enumerates. For example, codes "US" and "DE" come back as "DE"
                // then "US".
                return calendarCountries?.OrderBy(x => x?.Code);
            }
        }

        /// <summary>
        /// Gets support email recipient
        /// </summary>
        public IEnumerable<string> ContactSupportRecipients
        {
            get
            {
                string recipients = iConfiguration.GetValue<string>(nameof(ContactSupportRecipients));
                // Split keeps empty entries, so "a;b;" gives three items, the last one empty. A
                // missing value gives null, not an empty sequence.
                return recipients?.Split(';');
            }
        }

        /// <summary>
        /// Gets languages configuration
        /// </summary>
        public List<AppLanguageItem> AppLanguages
        {
            get
            {
                string languages = iConfiguration.GetValue<string>(nameof(AppLanguages));
                // Returns a fresh List on each read, so changes a caller makes to it are not seen
                // by other callers.
                return iConvert.DeserializeObject<List<AppLanguageItem>>(languages);
            }
        }
	}
}
