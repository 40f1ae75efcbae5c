/*
 * Tests of live prices in the forex app. Each test starts the app, opens the rates tab through
 * OpenRatesAsync, and then checks one path. The paths are pushed ticks reaching the rates rows,
 * the candlestick chart loading and updating together with its push subscription, and a refused
 * push handshake showing up as an alert. ChartCandles reads the chart from the rendered Android
 * view, and it is only called through app.WaitFor, so each check waits until a series of the right
 * shape appears.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Presentation.Controls.LiveChart;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.StandIn.Server;
using Plugin.CurrentActivity;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.RenderableSeries;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class LivePricesTests
    {
        /// <summary>
        /// Starts the forex head with null as the second argument and with the given setting
        /// overrides. It then reuses RatesJobTests.OpenRatesAsync to agree to the terms and wait
        /// for the loaded rates table. The caller owns the returned app and disposes it.
        /// </summary>
        private static async Task<(PhoneApp App, RatesTableViewModel Rates)> OpenRatesAsync(params (string, string)[] settings)
        {
            var app = await PhoneApp.StartAsync(PhoneApp.Forex, null, settings);
            return (app, await RatesJobTests.OpenRatesAsync(app));
        }

        /// <summary>The candles in the chart's data series on screen.</summary>
        private static OhlcDataSeries<DateTime, double> ChartCandles()
        {
            // Single fails unless exactly one LiveChartViewControl is among PhoneApp.Elements.
            var control = PhoneApp.Elements.OfType<LiveChartViewControl>().Single();
            // The renderer's view is expected to hold the SciChartSurface as its first child. If
            // that layout changes, the casts throw.
            var surface = (SciChartSurface)((Android.Views.ViewGroup)Platform.GetRenderer(control).View).GetChildAt(0);
            // SingleOrDefault with ?. gives null while no candlestick series is attached yet. The
            // WaitFor predicates below handle that case with series?.Count.
            return (OhlcDataSeries<DateTime, double>)((FastCandlestickRenderableSeries)surface.RenderableSeries.SingleOrDefault())?.DataSeries;
        }

        [Fact]
        public async Task The_rates_rows_get_a_new_last_price_and_change_from_the_push()
        {
            var (app, rates) = await OpenRatesAsync();
            // Await using on the discard disposes the app when the test ends, even if an assertion
            // fails.
            await using var _ = app;

            // Rows shown as text ads are left out. Every other row must have a positive last price
            // and a change percent.
            await app.WaitFor(() => rates.TickModels.Where(t => !t.ShowAsTextAd).All(t => t.Last > 0 && t.ChangePercent != null));
            // Captures EURUSD's last price. The next wait holds until PreviousLastValue equals
            // that price, which means the row took a further update.
            var first = await app.Ui(() => rates.TickModels.First(t => t.AssetId == "EURUSD").Last);
            await app.WaitFor(() => rates.TickModels.First(t => t.AssetId == "EURUSD").PreviousLastValue == first);
            // The updated price must still be a plausible EURUSD quote between 0.9 and 1.3.
            Assert.InRange(await app.Ui(() => rates.TickModels.First(t => t.AssetId == "EURUSD").Last), 0.9, 1.3);
        }

        [Fact]
        public async Task The_chart_shows_the_candles_updates_with_ticks_reloads_on_a_new_period_and_unsubscribes_when_left()
        {
            var (app, rates) = await OpenRatesAsync();
            await using var _ = app;
            // Gets the push server's session registry from its service container, so the test can
            // check subscriptions per session.
            var sessions = (await PhoneApp.Server).Services.GetService(typeof(BayeuxSessions)) as BayeuxSessions;

            await app.Ui(() => PhoneApp.TapRow("RatesTableList", rates.TickModels.First(t => t.AssetId == "GBPUSD")));
            var chart = await app.WaitForViewModel<LiveChartViewModel>();
            // The first load is expected to hold 800 candles.
            var candles = await app.WaitFor(ChartCandles, series => series?.Count == 800);
            Assert.Contains("[Activity] MainActivity orientation Landscape", PhoneApp.Output);
            // Zip with Skip(1) pairs each candle time with the next one, for example 10:00 with
            // 11:00. Every such gap must be one hour, the period the chart opens with.
            Assert.All(candles.XValues.Zip(candles.XValues.Skip(1)), pair => Assert.Equal(TimeSpan.FromHours(1), pair.Second - pair.First));
            var close = await app.Ui(() => candles.CloseValues.Last());
            // A later tick must either change the last candle's close or append a candle beyond
            // the first 800.
            await app.WaitFor(() => candles.CloseValues.Last() != close || candles.Count > 800);
            // While the chart is open, a session with push type "Everything" must hold a
            // subscription under the key "1002".
            Assert.Contains(sessions.All, s => s.PushType == "Everything" && s.Subscriptions.ContainsKey("1002"));

            // The chart page's only toolbar item opens the candle period picker.
            await app.Ui(() => ((Xamarin.Forms.IMenuItemController)PhoneApp.Shown.ToolbarItems.Single()).Activate());
            var picker = await app.WaitForViewModel<CandlePeriodPickerViewModel>();
            // The daily flag is selected, and the next line confirms with the same period index.
            // Both steps run the commands directly instead of tapping.
            await app.Ui(() => picker.FlagTappedCommand.Execute(picker.CandlePeriodTypes.Single(p => p.Index == (int)Domain.Entities.CandlePeriodType.DAILY)));
            await app.Ui(() => picker.ConfirmCommand.Execute((int)Domain.Entities.CandlePeriodType.DAILY));
            // Requiring series != candles demands a new data series object, so a reload is seen
            // even if the counts were equal.
            var daily = await app.WaitFor(ChartCandles, series => series != candles && series?.Count > 0);
            Assert.Equal(TimeSpan.FromDays(1), daily.XValues[1] - daily.XValues[0]);

            // Another tab and back: the chart shows the chosen period again.
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[0]);
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[1]);
            // A series object other than the daily one proves the chart reloaded after the tab
            // switch and did not keep its old data.
            var again = await app.WaitFor(ChartCandles, series => series != daily && series?.Count > 0);
            Assert.Equal(TimeSpan.FromDays(1), again.XValues[1] - again.XValues[0]);

            // Back returns to the rates table. The "Everything" session must then disappear, and
            // the activity must log portrait again.
            await app.Ui(() => CrossCurrentActivity.Current.Activity.OnBackPressed());
            await app.WaitFor(() => PhoneApp.Shown.BindingContext == rates);
            await app.WaitFor(() => !sessions.All.Any(s => s.PushType == "Everything"));
            Assert.Contains("[Activity] MainActivity orientation Portrait", PhoneApp.Output);
        }

        [Fact]
        public async Task A_handshake_refused_by_the_push_server_brings_the_network_alert_with_its_retry()
        {
            // Another push server, with its own key, refuses the tokens the gateway signed.
            await using var other = await TestApp.StartServerAsync("--AuthTokenKey", "another-key");
            // Only the push base URL setting is overridden. TrimEnd('/') keeps a single slash
            // before /cometd.
            var (app, _) = await OpenRatesAsync(("TeletraderPushBaseUrl", other.Urls.First().TrimEnd('/') + "/cometd"));
            await using var __ = app;

            // The refusal reaches the user as the generic network alert, with Cancel recorded as
            // the answer.
            await app.WaitForOutput("[Alert] Unknown network error: Something went wrong while reaching the server. [Retry] [Cancel] -> Cancel");
            // The log keeps the server's refusal code and reason: 403 and an invalid push token.
            Assert.Contains(PhoneApp.Output, l => l.Contains("Bayeux handshake refused: 403::Invalid push token"));
        }
    }
}
