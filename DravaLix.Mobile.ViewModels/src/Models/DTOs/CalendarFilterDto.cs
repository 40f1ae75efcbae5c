/*
 * Carries calendar filter choices: an optional volatility value and the selected country entries.
 */
using System.Collections.Generic;

namespace DravaLix.Mobile.ViewModels.Models.DTOs
{
    public class CalendarFilterDto
    {
        public int? Volatility { get; set; }
        public IEnumerable<CountryFilteredModel> SelectedCountries { get; set; }
    }
}
