/*
 * Backs the asset filter screen of the rates table. It lists the cached assets as selectable
 * models, offers named presets read from configuration, and tracks which preset label applies.
 * InitializeDataAsync receives the currently selected asset ids. It marks the matching models and
 * picks the preset whose ids equal that selection, or the custom label when none does. After that,
 * tapping an asset, choosing a preset or clearing all each update the selection flags and the
 * label together, so the label follows the last action rather than being recomputed from the
 * flags.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Practices.Common.Standard.Utility;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class RatesTableFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Serves as both display name and id when the selection matches no configured preset, and
        /// is set by every single asset tap.
        /// </summary>
        private const string CustomPreset = "Custom";

        private readonly IAssetService iAssetService;
        private readonly IAssetFilterMapper iAssetFilterMapper;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly IAppResourceManager iAppResourceManager;

        private DelegateCommand<AssetFilteredModel> itemTappedCommand;
        private DelegateCommand clearAllTappedCommand;
        private DelegateCommand<PresetsFilterDto> presetSelectCommand;

        private ObservableCollection<AssetFilteredModel> assets;
        private string selectedPreset;
        /// <summary>
        /// Holds the preset's configuration key, while selectedPreset holds its possibly translated
        /// display name; both become null after Clear All.
        /// </summary>
        private string selectedPresetId;

        public RatesTableFilterViewModel(IAssetService iAssetService,
                                         IAssetFilterMapper iAssetFilterMapper,
                                         IViewModelsConfiguration iViewModelsConfiguration,
                                         INavigationService iNavigationService,
                                         IAppResourceManager iAppResourceManager) : base(iNavigationService)
        {
            this.iAssetService = Guard.ArgumentNotNullAndReturn(iAssetService, nameof(iAssetService));
            this.iAssetFilterMapper = Guard.ArgumentNotNullAndReturn(iAssetFilterMapper, nameof(iAssetFilterMapper));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iAppResourceManager = Guard.ArgumentNotNullAndReturn(iAppResourceManager, nameof(iAppResourceManager));

            InitializeCommands();
            // The presets are built once here, so they exist before InitializeDataAsync tries to
            // match the incoming selection against them.
            this.Presets = GetPresetFilter();
        }

        public List<PresetsFilterDto> Presets { get; set; }

        public override ICommand ItemTappedCommand => this.itemTappedCommand;
        public override ICommand ClearAllTappedCommand => this.clearAllTappedCommand;
        public ICommand PresetSelectCommand => this.presetSelectCommand;

        public ObservableCollection<AssetFilteredModel> Assets
        {
            get { return this.assets; }
            set { this.ChangePropertyValue(ref this.assets, value); }
        }

        public string SelectedPreset
        {
            get { return this.selectedPreset; }
            set { this.ChangePropertyValue(ref this.selectedPreset, value); }
        }

        public string SelectedPresetId
        {
            get { return this.selectedPresetId; }
            set { this.ChangePropertyValue(ref this.selectedPresetId, value); }
        }

        public override async Task<bool> InitializeDataAsync(object parameter)
        {
            // Any parameter that is not a sequence of asset id strings, null included, ends
            // initialization with false and leaves Assets and the preset label untouched.
            if (!(parameter is IEnumerable<string> selectedAssetIds))
            {
                return false;
            }

            IEnumerable<Asset> assets = await this.iAssetService.GetCachedAsync();
            // The selection is copied into each model by the mapper, and the list is shown highest
            // Order first. A null cache leaves Assets null, which later loops over Assets take as
            // empty.
            this.Assets = assets?.Select(x => iAssetFilterMapper.Convert(x, selectedAssetIds)).OrderByDescending(x => x.Order).ToObservableCollection();
            // With no preset list, the label keeps whatever value it had before.
            if (this.Presets != null)
            {
                // A preset matches when it holds as many ids as the selection and each of its ids
                // is in the selection, so order is ignored. Preset {A, B} matches selection {B,
                // A}, while selection {A, B, C} fails on the count, 3 against 2. The first match
                // in list order wins.
                var matchingPreset = this.Presets.FirstOrDefault(x => x.Assets != null && x.Assets.Count == selectedAssetIds.Count() && x.Assets.All(id => selectedAssetIds.Contains(id)));
                this.SelectedPreset = matchingPreset != null ? matchingPreset.Name : CustomPreset;
                this.SelectedPresetId = matchingPreset != null ? matchingPreset.Id : CustomPreset;
            }
            return true;
        }

        private void InitializeCommands()
        {
            this.itemTappedCommand = new DelegateCommand<AssetFilteredModel>(OnAssetTapped);
            this.clearAllTappedCommand = new DelegateCommand(OnClearAllTapped);
            this.presetSelectCommand = new DelegateCommand<PresetsFilterDto>(OnPresetSelected);
        }

        /// <summary>
        /// The label is set first. Only when the preset carries asset ids are the flags made to
        /// match it exactly: with preset ids {A, C}, assets A and C become selected and every other
        /// listed asset is deselected. A preset without ids changes the label but keeps the current
        /// flags.
        /// </summary>
        private void OnPresetSelected(PresetsFilterDto preset)
        {
            this.SelectedPreset = preset.Name;
            this.SelectedPresetId = preset.Id;

            if (!preset.Assets.IsNullOrEmpty())
            {
                foreach (AssetFilteredModel item in this.Assets ?? Enumerable.Empty<AssetFilteredModel>())
                {
                    item.IsSelected = preset.Assets.Any(x => x == item.Id);
                }
            }
        }

        /// <summary>
        /// Flips one asset's flag and switches the label to the custom preset. It does not check
        /// whether the new selection happens to equal a configured preset.
        /// </summary>
        private void OnAssetTapped(AssetFilteredModel filteredAsset)
        {
            filteredAsset.IsSelected = !filteredAsset.IsSelected;

            this.SelectedPreset = CustomPreset;
            this.SelectedPresetId = CustomPreset;
        }

        /// <summary>
        /// Sets the label to null rather than to the custom value and deselects every listed asset;
        /// a null Assets list counts as empty.
        /// </summary>
        private void OnClearAllTapped()
        {
            this.SelectedPreset = null;
            this.SelectedPresetId = null;
            foreach (var objAsset in this.Assets ?? Enumerable.Empty<AssetFilteredModel>())
            {
                objAsset.IsSelected = false;
            }
        }

        /// <summary>
        /// Each configuration entry becomes one preset. The key is the Id, and the translation of
        /// "Filter_" plus the key is the Name, falling back to the raw key when the translation is
        /// blank: key Top with no translation shows as Top. Presets keep the order in which the
        /// configuration enumerates them.
        /// </summary>
        private List<PresetsFilterDto> GetPresetFilter()
        {
            List<PresetsFilterDto> presets = new List<PresetsFilterDto>();
            foreach (var keyValuePair in this.iViewModelsConfiguration.RatesTablePresets)
            {
                string translation = this.iAppResourceManager.GetTransalation($"Filter_{keyValuePair.Key}");
                presets.Add(new PresetsFilterDto
                {
                    Id = keyValuePair.Key,
                    Name = string.IsNullOrWhiteSpace(translation) ? keyValuePair.Key : translation,
                    Assets = keyValuePair.Value
                });
            }

            return presets;
        }
    }
}
