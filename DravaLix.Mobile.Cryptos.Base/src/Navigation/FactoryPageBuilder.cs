/*
 * Supplies the map from each view model type to the view type that displays it, with eleven pairs.
 */
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.ViewModels;
using System;
using System.Collections.Generic;

namespace DravaLix.Mobile.Cryptos.Base.Navigation
{
    public class FactoryPageBuilder : IFactoryPageBuilder
    {
        /// <summary>
        /// Each key may appear once; a repeated key in the initializer makes Add throw
        /// ArgumentException when this runs. Settings maps to SettingsCryptoView, not a name built
        /// from its view model.
        /// </summary>
        public Dictionary<Type, Type> GetPages()
        {
            // A new dictionary is built on every call, so a caller that edits its copy does not
            // change what later calls return.
            return new Dictionary<Type, Type>
            {
                { typeof(MainTabViewModel), typeof(MainTabView) },
                { typeof(NewsListViewModel), typeof(NewsListView) },
                { typeof(NewsDetailCarouselViewModel), typeof(NewsDetailCarouselView) },
                { typeof(NewsFilterViewModel), typeof(NewsFilterView) },
                { typeof(RatesTableViewModel), typeof(RatesTableView) },
                { typeof(SettingsViewModel), typeof(SettingsCryptoView) },
                { typeof(RatesTableFilterViewModel), typeof(RatesTableFilterView)},
                { typeof(LiveChartViewModel), typeof(LiveChartView)},
                { typeof(CandlePeriodPickerViewModel), typeof(CandlePeriodPickerView)},
                { typeof(TermsConditionsViewModel), typeof(TermsConditionsView)},
                { typeof(LanguageSelectorViewModel), typeof(LanguageSelectorView)}
            };
        }
    }
}
