/*
 * Tests of the rates tab. OpenRatesAsync, which LivePricesTests also uses, takes a started app to
 * a loaded rates table. The tests check three things: the default rows and the banner's ad unit,
 * how a row formats a price bound under another culture, and a chosen filter surviving a restart
 * on the same data folder. Rows reads the asset ids of the non-ad rows in display order.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Presentation.DataTemplates;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.ViewModels;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class RatesJobTests
    {
        /// <summary>Agrees to the terms on a first start, opens the rates tab and waits for its rows.</summary>
        internal static async Task<RatesTableViewModel> OpenRatesAsync(PhoneApp app, bool firstStart = true)
        {
            // firstStart: false is for a restart on a kept data folder, where the terms were
            // already agreed to.
            if (firstStart)
                await app.AgreeToTermsAsync();
            // MainTab must exist before switching to Children[1], the rates tab.
            await app.WaitFor(() => PhoneApp.MainTab != null);
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[1]);
            var rates = await app.WaitForViewModel<RatesTableViewModel>();
            // The table counts as ready when IsLoaded is set, not when a given number of rows
            // appears.
            await app.WaitFor(() => rates.IsLoaded);
            return rates;
        }

        private static string[] Rows(RatesTableViewModel rates) => rates.TickModels.Where(t => !t.ShowAsTextAd).Select(t => t.AssetId).ToArray();

        [Fact]
        public async Task The_rates_table_shows_the_default_preset_and_its_banner_asks_for_its_ad_unit()
        {
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            var rates = await OpenRatesAsync(app);

            // The default preset's assets in the order shown.
            Assert.Equal(new[] { "AUDUSD", "USDJPY", "GBPUSD", "EURUSD" }, await app.Ui(() => Rows(rates)));
            // The banner's renderer view holds a PublisherAdView as its first child. Its AdUnitId
            // is the unit the banner requested.
            var bannerUnit = await app.Ui(() => ((Android.Gms.Ads.DoubleClick.PublisherAdView)((Android.Views.ViewGroup)Platform.GetRenderer(
                PhoneApp.Elements.OfType<AdSmartBannerView>().First()).View).GetChildAt(0)).AdUnitId);
            Assert.Equal("local-sponsored-unit", bannerUnit);
        }

        [Fact]
        public async Task A_rates_row_reads_its_price_in_the_culture_it_was_written_in_and_shows_the_decimals_that_come_after_it()
        {
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            await OpenRatesAsync(app);

            // The row is built by hand inside app.Ui, with no rates data, so only the row's
            // formatting is exercised.
            var shown = await app.Ui(() =>
            {
                // The app in Spanish: its binding writes the price as "0,63549".
                var culture = CultureInfo.CurrentUICulture;
                // Only CurrentUICulture changes. The finally block restores it, so later code runs
                // in the original culture.
                CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
                try
                {
                    // Bound in the rates table's order: the price first, then the asset's decimals.
                    var row = new RatesTableItemView { BindingContext = new { Last = 0.63549, DecimalPlaces = 5 } };
                    row.SetBinding(RatesTableItemView.LastTitleProperty, new Xamarin.Forms.Binding("Last"));
                    row.SetBinding(RatesTableItemView.DecimalPlacesProperty, new Xamarin.Forms.Binding("DecimalPlaces"));
                    // The expected "0.63549" shows that the comma written under es-ES was read
                    // back as the decimal point, and that DecimalPlaces, bound after it, still
                    // applies.
                    var price = ((Xamarin.Forms.Label)row.FindByName("LastLabel")).Text;
                    // A price that is not a number shows as unknown.
                    row.LastTitle = "";
                    // The same label is read again, so the pair holds its text before and after
                    // the price is emptied.
                    return (price, ((Xamarin.Forms.Label)row.FindByName("LastLabel")).Text);
                }
                finally
                {
                    CultureInfo.CurrentUICulture = culture;
                }
            });
            Assert.Equal(("0.63549", "-"), shown);
        }

        [Fact]
        public async Task The_rates_filter_chooses_a_preset_or_own_assets_and_is_remembered()
        {
            await using (var app = await PhoneApp.StartAsync(PhoneApp.Forex))
            {
                var rates = await OpenRatesAsync(app);
                await app.Ui(() => PhoneApp.Tap("RatesTableToolbarButton"));
                var filter = await app.WaitForViewModel<RatesTableFilterViewModel>();
                await app.WaitFor(() => filter.Assets != null);

                // The Commodities preset replaces the selection, and tapping EURUSD adds it. That
                // gives three rows: the preset's two assets, then EURUSD.
                await app.Ui(() => filter.PresetSelectCommand.Execute(filter.Presets.Single(p => p.Name == "Commodities")));
                await app.Ui(() => PhoneApp.TapRow("AssetsList", filter.Assets.Single(a => a.Id == "EURUSD")));
                await app.Ui(() => PhoneApp.Tap("RatesFilterConfirmButton"));

                await app.WaitFor(() => PhoneApp.Shown.BindingContext == rates && Rows(rates).Length == 3);
                Assert.Equal(new[] { "WTI", "XAUUSD", "EURUSD" }, await app.Ui(() => Rows(rates)));
                // The stored ids are sorted before comparing, so their stored order does not
                // matter.
                Assert.Equal(new[] { "EURUSD", "WTI", "XAUUSD" }, PhoneApp.Resolve<IUserConfigurationService>().GetUserFilteredAssets().OrderBy(a => a));
                var dataFolder = app.DataRoot;
                // The app is disposed inside its using block before the restart, which frees the
                // kept data folder's app for a new start.
                await app.DisposeAsync();

                await using var again = await PhoneApp.StartAsync(PhoneApp.Forex, dataFolder);
                // The restart skips the terms, and the rows come back in the same order as before.
                var ratesAgain = await OpenRatesAsync(again, firstStart: false);
                Assert.Equal(new[] { "WTI", "XAUUSD", "EURUSD" }, await again.Ui(() => Rows(ratesAgain)));
            }
        }
    }
}
