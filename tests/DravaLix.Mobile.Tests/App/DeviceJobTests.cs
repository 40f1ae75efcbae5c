/*
 * Checks device-facing behaviour of the Forex app through the lines it writes to PhoneApp.Output.
 * The tests cover an interstitial ad and analytics screen names while moving between the news list
 * and a post, a single failed load and network alert when nothing listens on the gateway port, and
 * a Firebase message turned into a notification. Two of the tests record the output count first
 * and check only the lines written after it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.ViewModels;
using Firebase.Messaging;
using Plugin.CurrentActivity;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class DeviceJobTests
    {
        [Fact]
        public async Task An_interstitial_is_shown_every_fifth_navigation_and_screens_are_tracked()
        {
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            await app.AgreeToTermsAsync();
            var news = await app.WaitForViewModel<NewsListViewModel>();
            await app.WaitFor(() => news.NewsModels != null);
            var from = PhoneApp.Output.Count;

            // Runs five rounds of opening a post that is not a text ad and going back. No
            // interstitial may appear before any round starts, so one that appears after the loop
            // is tied to the fifth navigation.
            for (var navigation = 1; navigation <= 5; navigation++)
            {
                Assert.DoesNotContain(PhoneApp.Output.Skip(from), l => l.StartsWith("[Ads] interstitial"));
                await app.Ui(() => PhoneApp.TapRow("NewsList", news.NewsModels.First(n => !n.ShowAsTextAd)));
                await app.WaitForViewModel<NewsDetailCarouselViewModel>();
                await app.Ui(() => CrossCurrentActivity.Current.Activity.OnBackPressed());
                await app.WaitFor(() => PhoneApp.Shown.BindingContext == news);
            }

            Assert.Contains("[Ads] interstitial local-interstitial-unit shown", PhoneApp.Output.Skip(from));
            Assert.Contains("[Analytics] screen News Home", PhoneApp.Output);
            var first = await app.Ui(() => news.NewsModels.First(n => !n.ShowAsTextAd).Title);
            Assert.Contains($"[Analytics] screen {first} - News Post", PhoneApp.Output.Skip(from));
        }

        [Fact]
        public async Task A_tab_shown_with_the_server_down_loads_once_and_brings_the_network_alert()
        {
            // Points the gateway at a free port where no server was started, so every gateway
            // request fails.
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex, null, ("MobileGatewayBaseUrl", $"http://127.0.0.1:{TestHttpServer.FreePort()}"));
            var from = PhoneApp.Output.Count;
            await app.AgreeToTermsAsync();

            await app.WaitForOutput("[Alert] Unknown network error: Something went wrong while reaching the server. [Retry] [Cancel] -> Cancel");
            // Waits another second so that a repeated load would have time to log before
            // Assert.Single checks that there was only one.
            await Task.Delay(1000);
            Assert.Single(PhoneApp.Output.Skip(from), l => l.Contains("Network problem obtaining posts"));
        }

        [Fact]
        public async Task A_cloud_message_is_shown_as_a_notification_that_opens_the_app()
        {
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            await app.WaitForOutput("[Screen]");

            // The message has both a notification part and a data part. The expected line carries
            // both of them as extras on the intent that opens MainActivity.
            Assert.True(await app.Ui(() => FirebaseMessaging.Send(null,
                new RemoteMessage(new RemoteMessage.Notification { Title = "Rate decision", Body = "Rates are held", ClickAction = "OPEN_EVENT" }, new Dictionary<string, string> { ["eventId"] = "42" }))));

            Assert.Contains("[Notification] #101 on my_notification_channel_forex: Rate decision - Rates are held (opens MainActivity with body=Rates are held, click_action=OPEN_EVENT, eventId=42, title=Rate decision)", PhoneApp.Output);
        }
    }
}
