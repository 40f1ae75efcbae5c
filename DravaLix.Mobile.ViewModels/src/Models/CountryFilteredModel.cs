/*
 * Selectable country entry that adds a Code to the inherited Id and selection flag.
 */
namespace DravaLix.Mobile.ViewModels.Models
{
    public class CountryFilteredModel : BaseSelectableItem
    {
        private string code;
        public string Code
        {
            get { return code; }
            set { this.ChangePropertyValue(ref code, value); }
        }
    }
}
