/*
 * Selectable item with a string Id that raises property-change notifications.
 */
using System.ComponentModel;

namespace DravaLix.Mobile.ViewModels.Base.Contracts
{
    public interface ISelectableItem : INotifyPropertyChanged
    {
        string Id { get; set; }

        bool IsSelected { get; set; }
    }
}
