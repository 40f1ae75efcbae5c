/*
 * Selectable tag entry with a category name, a description and a sort order, besides the inherited
 * Id and selection flag. Setters go through ChangePropertyValue. Nothing here sorts by Order; the
 * value is only stored for callers.
 */
namespace DravaLix.Mobile.ViewModels.Models
{
    public class TagFilteredModel : BaseSelectableItem
    {
        private string categoryName;
        public string CategoryName
        {
            get { return categoryName; }
            set { this.ChangePropertyValue(ref categoryName, value); }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { this.ChangePropertyValue(ref description, value); }
        }

        private int order;
        public int Order
        {
            get { return order; }
            set { this.ChangePropertyValue(ref order, value); }
        }
    }
}
