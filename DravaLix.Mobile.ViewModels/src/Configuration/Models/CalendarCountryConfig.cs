/*
 * A calendar country code and its checked flag, which CountryFilterMapper copies into IsSelected.
 */
namespace DravaLix.Mobile.ViewModels.Configuration.Models
{
    public class CalendarCountryConfig
    {
        public string Code { get; set; }

        public bool Checked { get; set; }
	}
}
