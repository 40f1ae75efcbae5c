/*
 * Base for filter screens that return a selection to the previous page. The constructor stores the
 * navigation service after a null guard and builds the confirm and close commands, so both exist
 * before a subclass constructor body runs. Confirm sends the Ids of selected items back through
 * GoBackAsync, and close goes back with no result. Subclasses supply the item-tap and clear-all
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Mobile.ViewModels.Base.Contracts;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Base
{
    public abstract class BaseFilterViewModel : BaseViewModel
    {
        protected readonly INavigationService iNavigationService;

        private DelegateCommand<IEnumerable<ISelectableItem>> confirmTappedCommand;
        public virtual ICommand ConfirmTappedCommand => confirmTappedCommand;

        private DelegateCommand closeTappedCommand;
        public ICommand CloseTappedCommand => closeTappedCommand;

        public abstract ICommand ItemTappedCommand { get; }
        public abstract ICommand ClearAllTappedCommand { get; }

        protected BaseFilterViewModel(INavigationService iNavigationService)
        {
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            InitializeCommands();
        }

        private void InitializeCommands()
        {
            confirmTappedCommand = new DelegateCommand<IEnumerable<ISelectableItem>>(async (items) => {
                await OnConfirmTapped(items);
            });

            closeTappedCommand = new DelegateCommand(async () => {
                await OnCloseTapped();
            });
        }

        /// <summary>
        /// The query is lazy, so IsSelected is read when the result is enumerated, not here. For
        /// example, items A (selected), B and C (selected) yield the Ids of A and C. A null items
        /// argument passes null to GoBackAsync.
        /// </summary>
        protected virtual async Task OnConfirmTapped(IEnumerable<ISelectableItem> items)
        {
            var selectedItems = items?.Where((x) => x.IsSelected).Select((x) => x.Id);
            await iNavigationService.GoBackAsync(selectedItems);
        }

        private async Task OnCloseTapped()
        {
            await iNavigationService.GoBackAsync();
        }
    }
}
