/*
 * Selectable asset entry for filter lists. It adds a display name and a sort order to the
 * inherited Id and IsSelected, and both setters go through ChangePropertyValue.
 */
namespace DravaLix.Mobile.ViewModels.Models
{
    public class AssetFilteredModel : BaseSelectableItem
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { this.ChangePropertyValue(ref name, value); }
        }

        private int order;
        public int Order
        {
            get { return order; }
            set { this.ChangePropertyValue(ref order, value); }
        }
    }
}
