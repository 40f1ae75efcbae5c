/*
 * Builds CountryFilteredModel items from one CalendarCountryConfig, from a list of them, or from a
 * list of country codes; the last overload returns an IEnumerable rather than an IList.
 */
using System.Collections.Generic;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ICountryFilterMapper
    {
        CountryFilteredModel Convert(CalendarCountryConfig source);

        IList<CountryFilteredModel> Convert(IList<CalendarCountryConfig> source);

        IEnumerable<CountryFilteredModel> Convert(IList<string> countryCodes);
    }
}
