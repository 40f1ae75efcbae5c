/*
 * Selectable language entry holding a culture code plus Name and OriginalName strings, on top of
 * the inherited Id and selection flag. All three setters go through ChangePropertyValue.
 */
using Newtonsoft.Json;

namespace DravaLix.Mobile.ViewModels.Models
{
    public class LanguageSelectorModel : BaseSelectableItem
    {
        private string cultureCode;
        public string CultureCode
        {
            get { return cultureCode; }
            set { this.ChangePropertyValue(ref cultureCode, value); }
        }

        public string name;
        public string Name
        {
            get { return name; }
            set { this.ChangePropertyValue(ref name, value); }
        }

        public string originalName;
        public string OriginalName
        {
            get { return originalName; }
            set { this.ChangePropertyValue(ref originalName, value); }
        }
    }
}
