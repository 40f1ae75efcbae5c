/*
 * Maps each screen model type to the page type that displays it, so navigation code can look up
 * which view to create for a model. Several calendar screen models (now, today, tomorrow and this
 * week) share the single CalendarView type, so one view class serves all of them.
 */
using DravaLix.Mobile.Forex.Base.IoC;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation;
using DravaLix.Mobile.Presentation.Navigation;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DravaLix.Mobile.Forex.Base.Navigation
{
    /// <summary>
    /// Holds no state, so every call to GetPages builds the same map independently of earlier
    /// calls.
    /// </summary>
    public class FactoryPageBuilder : IFactoryPageBuilder
    {
        /// <summary>
        /// Each screen model maps to the view type created for it; a screen model missing from this
        /// map has no view to show. A new dictionary is built on every call.
        /// </summary>
        public Dictionary<Type, Type> GetPages()
        {
            // The collection initializer adds the entries one by one, so listing the same screen
            // model twice throws an ArgumentException each time GetPages runs. A view type may
            // repeat freely because only the keys must be unique.
            return new Dictionary<Type, Type>{
                { typeof(MainTabViewModel), typeof(MainTabView)},

                //OtherModule
                { typeof(NewsListViewModel), typeof(NewsListView)},
                { typeof(NewsDetailCarouselViewModel), typeof(NewsDetailCarouselView)},
                { typeof(NewsFilterViewModel), typeof(NewsFilterView)},
                { typeof(RatesTableViewModel), typeof(RatesTableView)},
                { typeof(SettingsViewModel), typeof(SettingsView)},
                { typeof(RatesTableFilterViewModel), typeof(RatesTableFilterView)},
                { typeof(LiveChartViewModel), typeof(LiveChartView)},
                { typeof(CandlePeriodPickerViewModel), typeof(CandlePeriodPickerView)},

                //Calendar
                { typeof(CalendarListViewModel), typeof(CalendarListView)},
                { typeof(CalendarNowViewModel), typeof(CalendarView)},
                { typeof(CalendarTodayViewModel), typeof(CalendarView)},
                { typeof(CalendarTomorrowViewModel), typeof(CalendarView)},
                { typeof(CalendarThisWeekViewModel), typeof(CalendarView)},

                //TermsConditions
                { typeof(TermsConditionsViewModel), typeof(TermsConditionsView)},

                //ForexCalendarModule
                { typeof(CalendarDetailCarouselViewModel), typeof(CalendarDetailCarouselView)},
                { typeof(CalendarFilterViewModel), typeof(CalendarFilterView)},
                { typeof(LanguageSelectorViewModel), typeof(LanguageSelectorView)},
            };
        }
    }
}
