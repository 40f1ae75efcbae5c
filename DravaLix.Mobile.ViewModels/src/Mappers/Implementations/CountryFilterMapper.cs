/*
 * Turns calendar country data into CountryFilteredModel items, using the country code as both Id
 * and Code. Configured countries keep their Checked flag as IsSelected, while a bare list of codes
 * produces items that are all selected. Null input yields null, not an empty list.
 */
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using System.Collections.Generic;
using System.Linq;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
    public class CountryFilterMapper : ICountryFilterMapper
    {
        public CountryFilteredModel Convert(CalendarCountryConfig source)
        {
            CountryFilteredModel target = null;
            // A null entry maps to null instead of throwing.
            if(source != null)
            {
                target = new CountryFilteredModel
                {
                    Id = source.Code,
                    Code = source.Code,
                    IsSelected = source.Checked
                };
            }
            return target;
        }

        public IList<CountryFilteredModel> Convert(IList<CalendarCountryConfig> source)
        {
            IList<CountryFilteredModel> target = null;
            if(source != null)
            {
                target = new List<CountryFilteredModel>();
                foreach (var countryConfig in source)
                {
                    // A null entry in the list becomes a null item, because the single-item
                    // overload returns null for it; the list keeps the same length.
                    target.Add(Convert(countryConfig));
                }
            }
            return target;
        }

        public IEnumerable<CountryFilteredModel> Convert(IList<string> countryCodes)
        {
            IList<CountryFilteredModel> target = null;
            // When the IsNullOrEmpty check holds, the method returns null, not an empty sequence.
            if(countryCodes.IsNullOrEmpty() == false)
            {
                target = new List<CountryFilteredModel>();
                foreach(string code in countryCodes)
                {
                    // Every code is marked selected. For example, ["DE", "US"] gives two selected
                    // items, each with Id and Code set to its code.
                    CountryFilteredModel filterModel = new CountryFilteredModel() { Id = code, Code = code, IsSelected = true };
                    target.Add(filterModel);
                }
            }
            return target;
        }
    }
}
