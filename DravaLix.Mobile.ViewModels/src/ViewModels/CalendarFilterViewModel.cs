/*
 * Lets the user choose which calendar countries and what volatility level the calendar shows, and
 * keeps that choice in local storage. InitializeDataAsync takes the default country codes, builds
 * Countries from configuration with those defaults ticked, then lays any saved filter over them.
 * The commands then edit the ticks, the CountryOption mode and Volatility in place: a flag tap
 * switches the mode to Custom, picking a mode rewrites the ticks, and clearing resets all three.
 * On confirm, the stored filter is saved or deleted, and the ticked countries and volatility go
 * back to the previous page.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Base.Contracts;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class CalendarFilterViewModel : BaseFilterViewModel
    {
        #region [ Variables ]
        private readonly ICountryFilterMapper iCountryFilterMapper;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly ICalendarFilterLocalDatabase iCalendarFilterLocalDatabase;
        private readonly ICalendarFilterMapper iCalendarFilterMapper;
        private ObservableCollection<CountryFilteredModel> countries;
        private DelegateCommand<string> itemTappedCommand;
        private DelegateCommand<CountryFilteredModel> flagTappedCommand;
        private DelegateCommand clearAllTappedCommand;
        private DelegateCommand selectedCountryOptionCommand;
        /// <summary>
        /// Selected volatility level; zero counts as unset, and together with the Default mode it
        /// makes confirm delete the stored filter.
        /// </summary>
        private int volatility;
        /// <summary>
        /// Current country mode: OnFlagTapped and GetCountryOption set it from the ticks, and
        /// OnSelectedCountryOptionTapped sets the ticks from it.
        /// </summary>
        private CountryOption countryOptionSelected;
        /// <summary>
        /// Copy of the codes given to InitializeDataAsync; GetDefaultCountries and
        /// SelectDefaultCountries read it, so both need that call to have stored it first.
        /// </summary>
        private IList<string> defaultCountries;
        private ObservableCollection<string> countryOptions;
        #endregion

        #region [ Properties ]
        public override ICommand ItemTappedCommand => itemTappedCommand;

        public ICommand FlagTappedCommand => flagTappedCommand;

        public override ICommand ClearAllTappedCommand => clearAllTappedCommand;

        public ICommand SelectedCountryOptionCommand => selectedCountryOptionCommand;

        public ObservableCollection<CountryFilteredModel> Countries
        {
            get
            {
                return countries;
            }

            set
            {
                ChangePropertyValue(ref countries, value);
            }
        }

        public int Volatility
        {
            get
            {
                return volatility;
            }

            set
            {
                ChangePropertyValue(ref volatility, value);
            }
        }

        public CountryOption CountryOptionSelected
        {
            get
            {
                return countryOptionSelected;
            }
            set
            {
                ChangePropertyValue(ref countryOptionSelected, value);
            }
        }

        public ObservableCollection<string> CountryOptions
        {
            get
            {
                return countryOptions;
            }

            set
            {
                ChangePropertyValue(ref countryOptions, value);
            }
        }
        #endregion

        #region [ Constructor ]
        public CalendarFilterViewModel(
            INavigationService iNavigationService,
            ICountryFilterMapper iCountryFilterMapper,
            IViewModelsConfiguration iViewModelsConfiguration,
            ICalendarFilterLocalDatabase iCalendarFilterLocalDatabase,
            ICalendarFilterMapper iCalendarFilterMapper) : base(iNavigationService)
        {
            this.iCountryFilterMapper = Guard.ArgumentNotNullAndReturn(iCountryFilterMapper, nameof(iCountryFilterMapper));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iCalendarFilterLocalDatabase = Guard.ArgumentNotNullAndReturn(iCalendarFilterLocalDatabase, nameof(iCalendarFilterLocalDatabase));
            this.iCalendarFilterMapper = Guard.ArgumentNotNullAndReturn(iCalendarFilterMapper, nameof(iCalendarFilterMapper));

            // Countries stays null until InitializeDataAsync runs, so the null-tolerant methods
            // below do nothing before then.
            InitializeProperties();
            InitializeCommands();
        }
        #endregion

        #region [ BaseViewModel ]
        /// <summary>
        /// Returns false and leaves everything unset unless the parameter is a sequence of strings;
        /// those strings are taken as the default country codes.
        /// </summary>
        public override async Task<bool> InitializeDataAsync(object parameter = null)
        {
            if (!(parameter is IEnumerable<string> defaultCountries))
            {
                return false;
            }

            this.defaultCountries = defaultCountries.ToList();

            var calendarCountries = iViewModelsConfiguration.CalendarCountries;

            // The defaults are ticked first and the saved filter is applied on top, so a saved
            // country list replaces these ticks; without a saved filter the defaults stand.
            Countries = GetDefaultCountries(calendarCountries).ToObservableCollection();

            // A null result means nothing was saved, and Volatility and the mode keep their
            // current values.
            var calendarFilterSaved = await iCalendarFilterLocalDatabase.GetAsync();
            if (calendarFilterSaved != null)
            {
                Volatility = calendarFilterSaved.Volatility;
                SelectSavedCountries(calendarFilterSaved.Countries);
            }

            return true;
        }
        #endregion

        #region [ Private methods ]

        /// <summary>
        /// Converts each configured country with the mapper and ticks those whose Code matches an
        /// entry in defaultCountries exactly; configured US, GB and JP with defaults US and JP give
        /// US and JP ticked.
        /// </summary>
        private IList<CountryFilteredModel> GetDefaultCountries(IEnumerable<CalendarCountryConfig> calendarCountries)
        {
            var countries = calendarCountries
                .Select(x => iCountryFilterMapper.Convert(x))
                .ToList();

            // The list just built is marked, not Countries, which is still unset or holds the
            // previous list at this point.
            countries.ForEach(country => country.IsSelected = defaultCountries.Contains(country.Code));

            return countries;
        }

        private void InitializeProperties()
        {
            CountryOptions = new ObservableCollection<string>
            {
                AppResources.Default,
                AppResources.All,
                AppResources.None,
                AppResources.Custom
            };
        }

        private void InitializeCommands()
        {
            itemTappedCommand = new DelegateCommand<string>(OnVolatilityTapped);
            flagTappedCommand = new DelegateCommand<CountryFilteredModel>(OnFlagTapped);
            clearAllTappedCommand = new DelegateCommand(OnClearAllTapped);
            selectedCountryOptionCommand = new DelegateCommand(OnSelectedCountryOptionTapped);
        }

        /// <summary>
        /// The command parameter is the tapped level as text, so "2" sets Volatility to 2; the
        /// country ticks are not touched.
        /// </summary>
        private void OnVolatilityTapped(string newValue)
        {
            Volatility = int.Parse(newValue);
        }

        /// <summary>
        /// Toggles one country and always switches the mode to Custom, even when the new ticks
        /// happen to be all, none or exactly the defaults.
        /// </summary>
        private void OnFlagTapped(CountryFilteredModel countryFilteredModel)
        {
            countryFilteredModel.IsSelected = !countryFilteredModel.IsSelected;

            CountryOptionSelected = CountryOption.Custom;
        }

        /// <summary>
        /// Restores the default ticks, the Default mode and volatility zero, which is the exact
        /// state in which OnConfirmTapped deletes the stored filter instead of saving it.
        /// </summary>
        private void OnClearAllTapped()
        {
            SelectDefaultCountries();

            CountryOptionSelected = CountryOption.Default;

            Volatility = 0;
        }

        protected override async Task OnConfirmTapped(IEnumerable<ISelectableItem> items)
        {
            // With no countries loaded, the method returns without storing anything and without
            // navigating back.
            if (Countries.IsNullOrEmpty())
            {
                return;
            }

            // Where is deferred, so the DTO carries a query that reads IsSelected each time the
            // mapper or the receiving page enumerates it.
            var countriesSelected = Countries.Where(c => c.IsSelected);

            var calendarFilterDto = new CalendarFilterDto
            {
                SelectedCountries = countriesSelected,
                Volatility = Volatility
            };

            // The filter is saved when volatility is above zero or the mode is anything but
            // Default. Volatility 0 with mode Custom is still saved, while volatility 0 with mode
            // Default deletes the stored filter, so the next load starts from the defaults.
            if (Volatility > 0 || CountryOptionSelected != CountryOption.Default)
            {
                var calendarFilter = iCalendarFilterMapper.Convert(calendarFilterDto);
                await iCalendarFilterLocalDatabase.SaveAsync(calendarFilter);
            }
            else
            {
                await iCalendarFilterLocalDatabase.DeleteAsync();
            }

            // The same DTO goes back in both branches, so the previous page gets the selection
            // even when nothing was stored.
            await iNavigationService.GoBackAsync(calendarFilterDto);
        }

        private void OnSelectedCountryOptionTapped()
        {
            // Default restores the default ticks, and All and None tick or untick every country.
            // Custom falls to the default branch and leaves the ticks as they are.
            switch (CountryOptionSelected)
            {
                case CountryOption.Default:
                    SelectDefaultCountries();
                    break;

                case CountryOption.All:
                    Countries.ForEach(country => country.IsSelected = true);
                    break;

                case CountryOption.None:
                    Countries.ForEach(country => country.IsSelected = false);
                    break;

                default:
                    break;
            }
        }

        private void SelectDefaultCountries()
        {
            Countries?.ForEach(country => country.IsSelected = defaultCountries.Contains(country.Code));
        }

        /// <summary>
        /// A null list leaves both the ticks and the mode unchanged. Otherwise each country is
        /// ticked only if its code is in the saved list, and the mode is then derived from the
        /// result.
        /// </summary>
        private void SelectSavedCountries(IEnumerable<string> countryCodes)
        {
            if (countryCodes != null)
            {
                Countries?.ForEach(country => country.IsSelected = countryCodes.Contains(country.Code));
                CountryOptionSelected = GetCountryOption();
            }
        }

        /// <summary>
        /// Derives the mode from the number of ticks: with 5 countries, 5 ticked gives All, 0 gives
        /// None and 2 gives Custom. Default comes back only when Countries is null, and an empty
        /// list gives All because its 0 ticks equal its count and that test comes first.
        /// </summary>
        private CountryOption GetCountryOption()
        {
            CountryOption countryOption = CountryOption.Default;
            if (Countries != null)
            {
                int countryQuantitySelected = Countries.Count(x => x.IsSelected);
                if (countryQuantitySelected == Countries.Count)
                {
                    countryOption = CountryOption.All;
                }
                else if (countryQuantitySelected == 0)
                {
                    countryOption = CountryOption.None;
                }
                else
                {
                    countryOption = CountryOption.Custom;
                }
            }

            return countryOption;
        }
        #endregion

    }
}
