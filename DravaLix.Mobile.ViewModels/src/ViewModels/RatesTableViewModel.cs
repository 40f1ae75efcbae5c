/*
 * Shows the live rates table. It loads a set of assets by id, maps them into tick rows with one
 * text ad row inserted, and keeps their prices current from pushed ticks. On start, the ids come
 * from the user's saved filter, or from the configured default preset when none is saved. A
 * non-empty id sequence passed back on return reloads the table the same way. LoadAssets saves the
 * ids as the user's filter, fetches and orders the assets, rebuilds TickModels and requests a push
 * snapshot of those assets. OnAppearing and OnDisappearing attach and detach the tick handler and
 * the push subscription around the page's visible time.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Contracts;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class RatesTableViewModel : NavigationBarWithFilterViewModel<RatesTableFilterViewModel>, ITTPushReceiver
    {
        private readonly ILogger iLogger;
        private readonly IUserConfigurationService iUserConfigurationService;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly IAssetService iAssetService;
        private readonly ITickModelMapper iTickModelMapper;
        private readonly IMessaging iMessaging;
        private readonly IImageResourcesMapper iImageResourceMapper;
        private readonly IConnectivityManager iConnectivityManager;
        private readonly IAlertService iAlertService;
        private readonly INetworkIssueUIService iNetworkIssueUIService;

        private ObservableCollection<TickModel> tickModels;
        /// <summary>
        /// Ordered asset entities from the last fetch, reused as the subscription list for push
        /// snapshots. It stays null until a fetch runs and is null again when a fetch returns
        /// nothing.
        /// </summary>
        private List<Asset> assets;
        private DelegateCommand<TickModel> itemTappedCommand;
        private string assetTitle;
        private string lastTitle;
        private string changePercentTitle;
        private string selectedPreset = string.Empty;

        public RatesTableViewModel(ILogger iLogger,
                                   IUserConfigurationService iUserConfigurationService,
                                   IViewModelsConfiguration iViewModelsConfiguration,
                                   IAssetService iAssetService,
                                   ITickModelMapper iTickModelMapper,
                                   IMessaging iMessaging,
                                   INavigationService iNavigationService,
                                   IImageResourcesMapper iImageResourceMapper,
                                   IConnectivityManager iConnectivityManager,
                                   IAlertService iAlertService,
                                   INetworkIssueUIService iNetworkIssueUIService) : base(iNavigationService)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
            this.iViewModelsConfiguration = Guard.ArgumentNotNullAndReturn(iViewModelsConfiguration, nameof(iViewModelsConfiguration));
            this.iAssetService = Guard.ArgumentNotNullAndReturn(iAssetService, nameof(iAssetService));
            this.iTickModelMapper = Guard.ArgumentNotNullAndReturn(iTickModelMapper, nameof(iTickModelMapper));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            this.iImageResourceMapper = Guard.ArgumentNotNullAndReturn(iImageResourceMapper, nameof(iImageResourceMapper));
            this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iNetworkIssueUIService = Guard.ArgumentNotNullAndReturn(iNetworkIssueUIService, nameof(iNetworkIssueUIService));

            InitializeProperties();
            InitializeCommands();
        }

        public string AssetTitle
        {
            get { return this.assetTitle; }
            set { this.ChangePropertyValue(ref this.assetTitle, value); }
        }

        public string LastTitle
        {
            get { return this.lastTitle; }
            set { this.ChangePropertyValue(ref this.lastTitle, value); }
        }

        public string ChangePercentTitle
        {
            get { return this.changePercentTitle; }
            set { this.ChangePropertyValue(ref this.changePercentTitle, value); }
        }

        public string SelectedPreset
        {
            get => this.selectedPreset;
            set => this.ChangePropertyValue(ref this.selectedPreset, value);
        }

        public ICommand ItemTappedCommand => this.itemTappedCommand;

        public ObservableCollection<TickModel> TickModels
        {
            get { return this.tickModels; }
            set { this.ChangePropertyValue(ref this.tickModels, value); }
        }

        public Guid ViewModelId { get; private set; }

        public override async Task<bool> InitializeDataAsync(object parameter = null)
        {
            // A missing or empty saved filter falls back to the default preset's ids. Both paths
            // go through LoadAssets, which saves the ids back as the user's filter.
            IEnumerable<string> assetsIds = this.iUserConfigurationService.GetUserFilteredAssets();
            if (assetsIds.IsNullOrEmpty())
            {
                await this.LoadAssetsByPreset(this.iViewModelsConfiguration.DefaultPreset);
            }
            else
            {
                await LoadAssets(assetsIds.ToList());
            }

            // LoadAssets sets IsLoaded to true after building rows and to false when loading
            // throws. A fetch that returns nothing leaves it as it was.
            return this.IsLoaded;
        }

        public async override Task OnAppearing()
        {
            // The handler is attached before the subscribe request so that pushed ticks following
            // it reach the rows. On a first appearance the assets may still be null; LoadAssets
            // then sends the subscribe request itself once data arrives.
            this.SubscribeToPush();

            if (!this.assets.IsNullOrEmpty())
            {
                this.iMessaging.Send<ITTPushReceiver,PushSubscribeDto>(this, Constants.Messages.SubscribeToPush, this.GetPushSubscribeDto());
            }

            await base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // Asks the push sender to stop and removes the tick handler that OnAppearing added.
            this.iMessaging.Send<ITTPushReceiver>(this, Constants.Messages.UnsubscribeFromPush);
            this.iMessaging.Unsubscribe<ITTPushSender, Tick>(this, Constants.Messages.TTPushData);
        }

        public async override Task OnReturnFromView(object parameter = null)
        {
            // A null or empty sequence leaves the current table as it is.
            if (parameter is IEnumerable<string> assets && !assets.IsNullOrEmpty())
            {
                await this.LoadAssets(assets);
            }
        }

        private void InitializeProperties()
        {
            this.Title = AppResources.Rates;
            this.Icon = this.iImageResourceMapper.Convert(ImageResources.Rates, ImageType.Icon);
            this.TickModels = new ObservableCollection<TickModel>();
            this.IsRefreshing = false;
            this.ViewModelId = Guid.NewGuid();
        }

        private void InitializeCommands()
        {
            this.itemTappedCommand = new DelegateCommand<TickModel>(async (TickModel asset) => {
                await OnItemTapped(asset);
            });
        }

        private void SubscribeToPush()
        {
            this.iMessaging.Subscribe<ITTPushSender, Tick>(this, Constants.Messages.TTPushData, (sender, tick) =>
            {
                try
                {
                    if (tick != null)
                    {
                        // Rows are matched by provider asset code, so ticks for assets that are
                        // not in the table are ignored.
                        TickModel tickModel = this.TickModels.FirstOrDefault(m => m.ProviderAssetCode == tick.ProviderAssetCode);
                        if (tickModel != null)
                        {
                            tickModel.ChangePercent = tick.ChangePercent;
                            // PreviousLastValue must take the old Last before Last is overwritten;
                            // in the other order both would equal the new price. For example, Last
                            // 1.20 and a tick of 1.25 leave PreviousLastValue at 1.20 and Last at
                            // 1.25.
                            tickModel.PreviousLastValue = tickModel.Last;
                            tickModel.Last = tick.Last;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged and swallowed, so the exception does not leave the
                    // handler.
                    this.iLogger.LogError(ex, "Error processing message: 'TTPushData'");
                }
            });
        }

        private async Task OnItemTapped(TickModel tickModel)
        {
            // Null taps and ad rows do nothing. Any other row reloads its full asset by id and
            // opens the live chart with it.
            if (tickModel == null || tickModel.ShowAsTextAd)
            {
                return;
            }
            Asset asset = await this.iAssetService.GetByIdAsync(tickModel.AssetId);
            await this.iNavigationService.NavigateToAsync<LiveChartViewModel>(asset);
        }

        private async Task LoadAssetsByPreset(string preset)
        {
            // The preset name must be a key of the configured presets; its id list is then loaded
            // like any other filter.
            var assetIds = this.iViewModelsConfiguration.RatesTablePresets[preset];
            await this.LoadAssets(assetIds);
        }

        private async Task LoadAssets(IEnumerable<string> assetIds)
        {
            // A load already in progress makes this call return at once, so overlapping requests
            // from start-up, a return from the filter or a network retry are dropped rather than
            // run together.
            if (this.IsRefreshing)
            {
                return;
            }

            this.IsRefreshing = true;

            // The ids are stored as the filter parameter and saved as the user's filter before the
            // fetch, so they persist even when the fetch fails or returns nothing.
            this.FilterParameter = assetIds;

            this.iUserConfigurationService.UpdateUserFilteredAssets(assetIds);

            try
            {
                this.assets = await this.GetAssets(assetIds);
                if (this.assets.IsNullOrEmpty())
                {
                    // With no assets, the network issue service gets a callback that repeats this
                    // load with the same ids. The return still passes through finally, which
                    // clears IsRefreshing so that the repeated load is not turned away by the
                    // guard above.
                    this.iNetworkIssueUIService.CheckNetworkStatus(async () => await this.LoadAssets(assetIds));
                    return;
                }

                var resultModels = this.iTickModelMapper.Convert(this.assets);
                // The ad row is added here, after mapping, so it is the only row without asset
                // data.
                var tickModels = GetSponsoredTicks(resultModels);

                this.TickModels = new ObservableCollection<TickModel>(tickModels);
                // Requests a snapshot push for the newly loaded assets, which the tick handler
                // applies to the matching rows.
                this.iMessaging.Send<ITTPushReceiver,PushSubscribeDto>(this, Constants.Messages.SubscribeToPush, this.GetPushSubscribeDto());
                this.IsLoaded = true;
            }
            catch (Exception ex)
            {
                // The previous rows stay on screen when loading throws; only the loaded flag
                // drops.
                this.IsLoaded = false;
                this.iLogger.LogError(ex, "Error getting assets");
            }
            finally
            {
                this.IsRefreshing = false;
            }
        }

        /// <summary>
        /// Copies the ticks in order and inserts one text ad row just before the element at index
        /// 5: ticks A to G give A, B, C, D, E, ad, F, G. With five or fewer ticks no ad is added,
        /// and any longer list gets exactly one.
        /// </summary>
        public static IEnumerable<TickModel> GetSponsoredTicks(IEnumerable<TickModel> ticks)
        {
            var resultSponsor = new List<TickModel>();

            for (int i = 0; i < ticks.Count(); i++)
            {
                var model = ticks.ElementAt(i);
                if (i == 5)
                {
                    resultSponsor.Add(new TickModel
                    {
                        ShowAsTextAd = true
                    });
                }
                resultSponsor.Add(model);
            }

            return resultSponsor;
        }


        private async Task<List<Asset>> GetAssets(IEnumerable<string> assetIds)
        {
            // A null id sequence becomes a null AssetIds list, not an empty one.
            var assetFilter = new AssetFilterDto()
            {
                AssetIds = assetIds?.ToList()
            };

            var assets = await this.iAssetService.GetByFilterAsync(assetFilter);

            // A null or empty result is returned as null, which is what LoadAssets treats as the
            // signal for the network check.
            if (assets.IsNullOrEmpty())
            {
                return null;
            }

            // Highest Order comes first, the same ordering the filter screen uses for its list.
            return assets.ToList().OrderByDescending(x => x.Order).ToList();
        }

        private PushSubscribeDto GetPushSubscribeDto()
        {
            // The request asks for a snapshot of the current asset list. It is built anew on each
            // send, so it reflects the latest load.
            return new PushSubscribeDto() { Assets = this.assets, PushType = TTPushType.Snapshot };
        }
    }
}
