/*
 * Lets the user pick one candle period from a list of names and returns the chosen index to the
 * previous page. InitializeDataAsync builds the list from a CandlePeriodNavigationDto and marks
 * the entry whose position equals the current period. Taps move the single selection through
 * OnFlagTapped and SelectedCandlePeriod. Confirm navigates back with an index, while cancel
 * navigates back with no value. SelectedCandlePeriod is reset to -1 when the page disappears,
 * which is the value the confirm guard rejects.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class CandlePeriodPickerViewModel : BaseViewModel
    {
        private readonly INavigationService iNavigationService;

        /// <summary>
        /// Zero-based position of the selected entry in CandlePeriodTypes, or -1 after the page has
        /// disappeared.
        /// </summary>
        private int selectedCandlePeriod;

        private DelegateCommand<CandlePeriodFilteredModel> flagTappedCommand;
        private DelegateCommand<int> confirmCommand;
        private DelegateCommand cancelCommand;


        private ObservableCollection<CandlePeriodFilteredModel> candlePeriodTypes;
        public ObservableCollection<CandlePeriodFilteredModel> CandlePeriodTypes
        {
            get => candlePeriodTypes;
            set => ChangePropertyValue(ref candlePeriodTypes, value);
        }

        public ICommand FlagTappedCommand => flagTappedCommand;
        public ICommand ConfirmCommand => confirmCommand;
        public ICommand CancelCommand => cancelCommand;


        public int SelectedCandlePeriod
        {
            get => selectedCandlePeriod;
            set => ChangePropertyValue(ref selectedCandlePeriod, value);
        }


        public CandlePeriodPickerViewModel(INavigationService iNavigationService)
        {
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            InitializeCommands();
        }

        #region Public methods
        public override Task<bool> InitializeDataAsync(object parameter)
        {
            // Any other parameter leaves the previous list and selection untouched.
            if (parameter is CandlePeriodNavigationDto candlePeriodNavigationDto)
            {
                SelectedCandlePeriod = candlePeriodNavigationDto.CurrentCandlePeriod;
                var index = 0;
                // A fresh collection is made on each call, so a repeat visit does not add the
                // names again to the old list.
                CandlePeriodTypes = new ObservableCollection<CandlePeriodFilteredModel>();
                foreach (var itemDescription in candlePeriodNavigationDto.CandlePeriodTypes.ToObservableCollection())
                {
                    // Id is the position as text and OnFlagTapped parses it back, so Id and Index
                    // must stay equal; with CurrentCandlePeriod 2, only the third entry starts
                    // selected.
                    CandlePeriodTypes.Add(new CandlePeriodFilteredModel
                    {
                        Index = index,
                        Id = index.ToString(),
                        Name = itemDescription,
                        IsSelected = index == SelectedCandlePeriod
                    });
                    index++;
                }
            }
            return Task.FromResult(false);
        }

        public override void OnDisappearing()
        {
            SelectedCandlePeriod = -1;
        }
        #endregion

        private void InitializeCommands()
        {
            confirmCommand = new DelegateCommand<int>(async selectedCandlePeriodIndex => await OnConfirm(selectedCandlePeriodIndex), CanExecuteConfirm);
            cancelCommand = new DelegateCommand(async () => await OnCancel());
            flagTappedCommand = new DelegateCommand<CandlePeriodFilteredModel>(OnFlagTapped);
        }

        private void OnFlagTapped(CandlePeriodFilteredModel candleFilteredModel)
        {
            if (candleFilteredModel != null)
            {
                // Id must hold a whole number, because int.Parse throws otherwise.
                var index = int.Parse(candleFilteredModel.Id);
                candleFilteredModel.IsSelected = !candleFilteredModel.IsSelected;
                SelectedCandlePeriod = index;
                // After this pass only the entry whose Index equals the tapped Id stays selected,
                // and every other entry is cleared.
                CandlePeriodTypes.ForEach(candlePeriod => candlePeriod.IsSelected = (candlePeriod.Index == index));
            }
        }

        private bool CanExecuteConfirm(int selectedIndex)
        {
            // -1 means no selection, so confirm is disabled for it; any other integer passes,
            // including one outside the list.
            return !(selectedIndex == -1);
        }

        private async Task OnConfirm(int selectedCandlePeriodIndex)
        {
            // The index is handed back as the navigation result, and
            // LiveChartViewModel.OnReturnFromView casts it to CandlePeriodType.
            await iNavigationService.GoBackAsync(selectedCandlePeriodIndex);
        }

        private async Task OnCancel()
        {
            // No result is passed, so the page that receives it gets no int and keeps its current
            // period.
            await iNavigationService.GoBackAsync();
        }
    }
}
