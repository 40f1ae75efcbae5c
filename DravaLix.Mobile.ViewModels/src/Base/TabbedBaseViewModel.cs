/*
 * Lazy view model holding a list of tab view models. When it appears, it forwards the appearance
 * only to the first tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.Base
{
    public abstract class TabbedBaseViewModel : BaseLazyViewModel
    {
        #region Properties
        public IList<BaseLazyViewModel> TabModels { get; set; }

        #endregion

        #region ViewModel LifeCycle

        protected TabbedBaseViewModel()
        {
            TabModels = new List<BaseLazyViewModel>();
        }

        public override async Task OnAppearing()
        {
            await base.OnAppearing();

            // Tabs get no OnAppearing call until this model reports IsLoaded; an empty TabModels
            // list is skipped as well.
            if (IsLoaded == false)
                return;

            var firstTabModel = TabModels.FirstOrDefault();
            if (firstTabModel != null)
            {
                await firstTabModel.OnAppearing();
            }
        }

        #endregion

    }
}
