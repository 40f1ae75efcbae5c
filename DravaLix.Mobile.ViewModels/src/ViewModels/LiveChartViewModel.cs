/*
 * Shows a live chart for one asset by loading historical candles for a chosen period and
 * forwarding real-time ticks for that asset to the chart through messaging. The asset arrives as
 * the navigation parameter. Each appearance reloads candles, sends a push subscription request and
 * subscribes to tick messages; disappearing sends an unsubscribe request and drops the tick
 * subscription. A period change comes back from CandlePeriodPickerViewModel as an integer index,
 * which is cast to CandlePeriodType, mapped to a display name, stored in FilterParameter and used
 * to reload the candles. The page title combines the asset name with the period name.
 */
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Analytics;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Framework.Exceptions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Contracts;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class LiveChartViewModel : NavigationBarWithFilterViewModel<CandlePeriodPickerViewModel>, ITTPushReceiver, ILiveChartViewModel
    {
        /// <summary>
        /// At most this many candles are requested per load.
        /// </summary>
        private const int MaxCandlesLoaded = 800;
        /// <summary>
        /// The request window starts this many years before now.
        /// </summary>
        private const int MaxYearsLoaded = 10;
        private const string CandleStickFilterDateFormat = "yyyyMMdd";
        /// <summary>
        /// Period preselected in the constructor, before any asset is known.
        /// </summary>
        private const CandlePeriodType DefaultCandleType = CandlePeriodType.INTRADAY_60;

        private readonly ILogger iLogger;
        private readonly ICandleStickService iCandleStickService;
        private readonly IMessaging iMessaging;
        private readonly ICandlePeriodTypeMapper iCandlePeriodTypeMapper;
        private readonly INetworkIssueUIService iNetworkIssueUIService;

        private Asset currentAsset;
        /// <summary>
        /// Display names of every CandlePeriodType in the order Enum.GetValues returns them; a
        /// name's position is used as its enum value.
        /// </summary>
        private IEnumerable<string> candlePeriodTypes;

        private string selectedCandlePeriodType;


        /// <summary>
        /// Random identifier created once per instance in InitializeProperties.
        /// </summary>
        public Guid ViewModelId { get; private set; }
        public IEnumerable<string> CandlePeriodTypes
        {
            get => candlePeriodTypes;
            set => ChangePropertyValue(ref candlePeriodTypes, value);
        }

        public string SelectedCandlePeriodType
        {
            get => selectedCandlePeriodType;
            // The title is rebuilt each time the period name changes.
            set => ChangePropertyValue(ref selectedCandlePeriodType, value, onChanged: SetTitle);
        }

        public Asset CurrentAsset
        {
            get => currentAsset;
            set => ChangePropertyValue(ref currentAsset, value);
        }

        public LiveChartViewModel(ILogger iLogger, ICandleStickService iCandleStickService, IMessaging iMessaging, ICandlePeriodTypeMapper iCandlePeriodTypeMapper, 
                                    INavigationService iNavigationService, INetworkIssueUIService iNetworkIssueUIService) :
            base(iNavigationService)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iCandleStickService = Guard.ArgumentNotNullAndReturn(iCandleStickService, nameof(iCandleStickService));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            this.iCandlePeriodTypeMapper = Guard.ArgumentNotNullAndReturn(iCandlePeriodTypeMapper, nameof(iCandlePeriodTypeMapper));
            this.iNetworkIssueUIService = Guard.ArgumentNotNullAndReturn(iNetworkIssueUIService, nameof(iNetworkIssueUIService));

            InitializeProperties();
        }

        #region Public methods
        public async override Task<bool> InitializeDataAsync(object parameter)
        {
            // Any other parameter, including null, makes the view fail to load with an
            // InsuficientDataToLoadViewException.
            if (parameter is Asset selectedAsset)
            {
                CurrentAsset = selectedAsset;
                // Needed here because the period name was set in the constructor while no asset
                // existed, so SetTitle returned early then.
                SetTitle();
                return true;
            }
            else
            {
                throw new InsuficientDataToLoadViewException($"{typeof(LiveChartViewModel).Name} does not have the required data to be loaded.");
            }
        }

        public async override Task OnReturnFromView(object parameter = null)
        {
            // Only an int is acted on, so a picker that returns without a value changes nothing.
            if (parameter is int candlePeriod)
            {
                // The picker index is used directly as the enum value, so index 2 becomes the
                // member whose value is 2.
                var candlePeriodType = (CandlePeriodType)candlePeriod;
                SelectedCandlePeriodType = iCandlePeriodTypeMapper.Convert(candlePeriodType);
                // FilterParameter is rebuilt so the next picker visit starts on the new period's
                // position.
                FilterParameter = new CandlePeriodNavigationDto(CandlePeriodTypes.ToList().IndexOf(SelectedCandlePeriodType), CandlePeriodTypes);
                await OnLoadCandles(candlePeriodType);
            }
        }

        public async override Task OnAppearing()
        {
            // Each time the page appears it reloads the candles of the selected period; the
            // picker list follows enum order, as in OnReturnFromView.
            await OnLoadCandles((CandlePeriodType)CandlePeriodTypes.ToList().IndexOf(SelectedCandlePeriodType));
            // The subscription is made on every appearance and undone in OnDisappearing, so the
            // two must stay paired.
            ReSubscribePush();
            TrackScreen();
        }

        public override void OnDisappearing()
        {
            // Mirrors ReSubscribePush: it first asks the push sender to stop, then drops the local
            // tick handler.
            iMessaging.Send<ITTPushReceiver>(this, Constants.Messages.UnsubscribeFromPush);
            iMessaging.Unsubscribe<ITTPushSender, Tick>(this, Constants.Messages.TTPushData);
        }
        #endregion

        protected override void TrackScreen()
        {
            if (currentAsset == null)
                return;

            var screenName = $"{currentAsset.Name} - Asset";
            Analytics.Current.TrackScreen(screenName);
        }

        private void SetTitle()
        {
            if (currentAsset == null)
                return;

            // Without a period name the title is just the asset name; otherwise it reads as the
            // asset name, a dash, then the period name.
            if (selectedCandlePeriodType.IsNullOrEmpty())
            {
                Title = currentAsset.Name;
            }
            else
            {
                Title = $"{currentAsset.Name} - {selectedCandlePeriodType}";
            }
        }

        private void InitializeProperties()
        {
            ViewModelId = Guid.NewGuid();
            // Must run before InitializeCandleTypeSource, which looks up this name's position in
            // the list.
            SelectedCandlePeriodType = iCandlePeriodTypeMapper.Convert(DefaultCandleType);
            InitializeCandleTypeSource();
        }

        private void InitializeCandleTypeSource()
        {
            var candlePeriodTypes = Enum.GetValues(typeof(CandlePeriodType)).Cast<CandlePeriodType>();
            // The names are materialised as a collection, so the repeated ToList().IndexOf lookups
            // read the same names each time.
            CandlePeriodTypes = candlePeriodTypes.Select(v => iCandlePeriodTypeMapper.Convert(v)).ToObservableCollection();
            // IndexOf gives -1 if the default name is not in the list.
            FilterParameter = new CandlePeriodNavigationDto(CandlePeriodTypes.ToList().IndexOf(SelectedCandlePeriodType), CandlePeriodTypes);
        }

        private async Task OnLoadCandles(CandlePeriodType candleType)
        {
            // Stays null if there is no asset or the call throws, and in either case nothing is
            // sent to the chart.
            IEnumerable<Candle> candles = null;
            try
            {
                if (CurrentAsset != null)
                {
                    candles = await iCandleStickService.GetByFilterAsync(GetFilter(candleType));
                    if (candles == null)
                    {
                        // A null result is treated as a network problem: the network issue service
                        // receives a callback that retries the same period, and this call ends
                        // without sending anything.
                        iNetworkIssueUIService.CheckNetworkStatus(async () => await OnLoadCandles(candleType));
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failed load sends nothing to the chart.
                iLogger.LogError(e, "Error getting candles");
            }

            // An empty result also sends nothing.
            if (!candles.IsNullOrEmpty())
            {
                var chartSettings = new ChartSettings
                {
                    CandlePeriodType = candleType,
                    Precision = CurrentAsset.DecimalPlaces
                };
                // Listeners get the period and the asset's decimal places alongside a list copy of
                // the candles.
                iMessaging.Send<ILiveChartViewModel, KeyValuePair<ChartSettings, List<Candle>>>(this, Constants.Messages.ChartCandlesLoaded, new KeyValuePair<ChartSettings, List<Candle>>(chartSettings, candles.ToList()));
            }
        }

        private CandleStickFilterDto GetFilter(CandlePeriodType candleType)
        {
            // Asks for up to 800 candles of the given period for the asset's provider code,
            // between ten years before now and now. Both dates use local time as eight digits:
            // year, month, day.
            return new CandleStickFilterDto
            {
                AssetId = CurrentAsset.ProviderAssetCode,
                StartDate = DateTime.Now.AddYears(-MaxYearsLoaded).ToString(CandleStickFilterDateFormat),
                EndDate = DateTime.Now.ToString(CandleStickFilterDateFormat),
                PeriodType = candleType,
                Take = MaxCandlesLoaded
            };
        }

        private void ReSubscribePush()
        {
            // With no asset nothing is subscribed, yet OnDisappearing still sends its unsubscribe
            // messages.
            if (currentAsset != null)
            {
                // Subscribes to every push type, for this asset only.
                var pushSubscribeDto = new PushSubscribeDto
                {
                    Assets = new List<Asset> { CurrentAsset },
                    PushType = TTPushType.Everything
                };
                iMessaging.Send<ITTPushReceiver, PushSubscribeDto>(this, Constants.Messages.SubscribeToPush, pushSubscribeDto);
                SubscribeToPush();
            }
        }

        private void SubscribeToPush()
        {
            try
            {
                iMessaging.Subscribe<ITTPushSender, Tick>(this, Constants.Messages.TTPushData,
                    (sender, tick) =>
                    {
                        try
                        {
                            // Ticks for other assets are dropped by comparing provider asset
                            // codes, and matching ticks are re-sent to the chart.
                            if (tick != null && CurrentAsset != null && CurrentAsset.ProviderAssetCode == tick.ProviderAssetCode)
                            {
                                iMessaging.Send<ILiveChartViewModel, Tick>(this, Constants.Messages.ChartTickReceived, tick);
                            }
                        }
                        catch (Exception e)
                        {
                            // Caught inside the handler, so a tick that fails to process is only
                            // logged.
                            iLogger.LogError(e, $"Error processing message: 'TTPushData'");
                        }
                    });
            }
            catch (Exception e)
            {
                // A failed subscription is logged and the candles already sent stay on the chart,
                // but no ticks are forwarded.
                iLogger.LogError(e, "Error subscribing to push");
            }
        }
    }
}
