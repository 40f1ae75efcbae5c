/*
 * Lets the user choose an app language from the configured list and sends the chosen culture code
 * back to the previous page. InitializeDataAsync settles the selected culture from the navigation
 * parameter or the device culture. LoadAppLanguages then builds one entry per configured language,
 * with translated names. Taps keep the selection on the tapped code and update SelectedCulture;
 * confirm navigates back with that code, and cancel navigates back with nothing. The list is built
 * only while it is missing or empty, so later visits reuse it and its current selection.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class LanguageSelectorViewModel : BaseViewModel
    {
        private readonly INavigationService iNavigationService;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly IAppResourceManager iAppResourceManager;

        /// <summary>
        /// Holds either a configured language code or the device culture's IETF tag; a blank value
        /// disables confirm.
        /// </summary>
        private string selectedCulture;

        private DelegateCommand<LanguageSelectorModel> languageTappedCommand;
        private DelegateCommand<string> confirmCommand;
        private DelegateCommand cancelCommand;


        private ObservableCollection<LanguageSelectorModel> appLanguages;
        public ObservableCollection<LanguageSelectorModel> AppLanguages
        {
            get => appLanguages;
            set => ChangePropertyValue(ref appLanguages, value);
        }

        public ICommand LanguageTappedCommand => languageTappedCommand;
        public ICommand ConfirmCommand => confirmCommand;
        public ICommand CancelCommand => cancelCommand;


        public string SelectedCulture
        {
            get => selectedCulture;
            set => ChangePropertyValue(ref selectedCulture, value);
        }


        public LanguageSelectorViewModel(INavigationService iNavigationService, IViewModelsConfiguration iViewModelsConfiguration, IAppResourceManager iAppResourceManager)
        {
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iAppResourceManager = Guard.ArgumentNotNullAndReturn(iAppResourceManager, nameof(iAppResourceManager));

            InitializeCommands();
        }

        #region Public methods
        public override Task<bool> InitializeDataAsync(object parameter)
        {
            // The list is built only when it is missing or empty; otherwise the existing entries
            // are kept and the parameter is not read.
            if (AppLanguages == null || !AppLanguages.Any())
            {
                // A non-blank string parameter replaces the culture, and anything else keeps the
                // culture already held.
                if (parameter is string currentCulture && !string.IsNullOrWhiteSpace(currentCulture))
                {
                    SelectedCulture = string.IsNullOrWhiteSpace(currentCulture) ? System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag : currentCulture;
                }
                // Falls back to the device's current culture so SelectedCulture is not blank when
                // LoadAppLanguages lowercases it.
                if (string.IsNullOrWhiteSpace(SelectedCulture))
                {
                    SelectedCulture = System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag;
                }
                LoadAppLanguages();
            }
            return Task.FromResult(false);
        }

        private void LoadAppLanguages()
        {
            // Entries keep the configuration's order, and Id holds each entry's position as text.
            AppLanguages = new ObservableCollection<LanguageSelectorModel>();
            var index = 0;
            foreach (AppLanguageItem appLanguage in iViewModelsConfiguration.AppLanguages)
            {
                // Display names come from resource keys built from the code, so code "fr" looks up
                // "Name_fr" and "OriginalName_fr". Selection ignores case, so "en-US" matches a
                // SelectedCulture of "en-us".
                AppLanguages.Add(new LanguageSelectorModel
                {
                    Id = index.ToString(),
                    CultureCode = appLanguage.Code,
                    Name = iAppResourceManager.GetTransalation("Name_" + appLanguage.Code),
                    OriginalName = iAppResourceManager.GetTransalation("OriginalName_" + appLanguage.Code),
                    IsSelected = appLanguage.Code.ToLower() == SelectedCulture.ToLower()
                });
                index++;
            }
        }

        #endregion

        private void InitializeCommands()
        {
            confirmCommand = new DelegateCommand<string>(async selectedCulture => await OnConfirm(selectedCulture), CanExecuteConfirm);
            cancelCommand = new DelegateCommand(async () => await OnCancel());
            languageTappedCommand = new DelegateCommand<LanguageSelectorModel>(OnLanguageTapped);
        }

        private void OnLanguageTapped(LanguageSelectorModel languageSelectedModel)
        {
            if (languageSelectedModel != null)
            {
                var index = int.Parse(languageSelectedModel.Id);
                languageSelectedModel.IsSelected = !languageSelectedModel.IsSelected;
                SelectedCulture = languageSelectedModel.CultureCode;
                // Matching here is by exact, case-sensitive CultureCode, so after the pass only
                // entries with the tapped code stay selected.
                AppLanguages.ForEach(language => language.IsSelected = (language.CultureCode == languageSelectedModel.CultureCode));
            }
        }

        private bool CanExecuteConfirm(string selectedCulture)
        {
            // Rejects null, empty and whitespace-only codes.
            return !string.IsNullOrWhiteSpace(selectedCulture);
        }

        private async Task OnConfirm(string selectedCulture)
        {
            // The culture code is returned as the navigation result.
            await iNavigationService.GoBackAsync(selectedCulture); 
        }

        private async Task OnCancel()
        {
            // Navigates back without a result value.
            await iNavigationService.GoBackAsync();
        }
    }
}
