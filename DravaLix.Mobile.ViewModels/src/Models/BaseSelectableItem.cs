/*
 * Shared selectable base providing the Id and IsSelected that BaseFilterViewModel reads when a
 * filter is confirmed. Setters use ChangePropertyValue, while the protected fields let subclasses
 * assign values without it.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Base.Contracts;

namespace DravaLix.Mobile.ViewModels.Models
{
    public abstract class BaseSelectableItem : BindableBase, ISelectableItem
    {
        protected string id;
        public string Id
        {
            get { return id; }
            set { this.ChangePropertyValue(ref id, value); }
        }

        protected bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { this.ChangePropertyValue(ref isSelected, value); }
        }
    }
}
