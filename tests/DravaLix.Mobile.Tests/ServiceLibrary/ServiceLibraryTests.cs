/*
 * Integration tests that start a local HTTP server for each test, point the Forex Android app
 * settings at its address, and resolve the app's services from ServiceLocator. They check asset
 * loading with ETag caching, post search, calendar filtering, candle parsing, push token renewal
 * and refused requests. They also check that the news notification connection keeps announcing new
 * posts after the server restarts. xUnit runs InitializeAsync before each test and DisposeAsync
 * after it, so every test gets its own server, data folder and service registrations.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace DravaLix.Mobile.Tests.ServiceLibrary
{
    public sealed class ServiceLibraryTests : IAsyncLifetime
    {
        private const string Forex = "DravaLix.Mobile.Forex.Droid";
        private WebApplication server;
        private string url;

        public async Task InitializeAsync()
        {
            // The server starts with a two-second push token setting, which the token test
            // outlasts by waiting 2100 ms. The first of its Urls becomes the base address for both
            // the app settings and the raw HttpClient.
            server = await TestApp.StartServerAsync("--PushTokenSeconds", "2");
            url = server.Urls.First();
            // A fresh data folder comes before loading settings and registering services, so
            // stored ETags, lists and tokens from an earlier test are not carried over.
            TestApp.UseNewDataFolder();
            TestApp.LoadSettings(Forex, url);
            TestApp.RegisterServices();
            // Language and culture are set on the resolved configuration service after
            // registration, so every test runs with English settings.
            ServiceLocator.Resolve<IUserConfigurationService>().CurrentTwoLetterISOLanguageName = "en";
            ServiceLocator.Resolve<IUserConfigurationService>().CurrentCulture = "en-US";
        }

        /// <summary>
        /// Disposes whichever server the field holds, which after the restart test is the rebuilt
        /// one.
        /// </summary>
        public async Task DisposeAsync() => await server.DisposeAsync();

        [Fact]
        public async Task Assets_load_first_then_a_304_keeps_the_stored_list()
        {
            var first = (await ServiceLocator.Resolve<IAssetService>().GetAsync()).ToList();
            // The ETag stored under ASSETS by the first load is sent back so the server can answer
            // 304, which the REST layer reports as Cached.
            var eTag = ServiceLocator.Resolve<IEtagService>().Get("ASSETS");

            var again = await ServiceLocator.Resolve<IAssetRest>().GetAsync(eTag);
            // Loading through the service again after the cached answer must still yield the same
            // six ids.
            var second = (await ServiceLocator.Resolve<IAssetService>().GetAsync()).ToList();

            Assert.Equal(new[] { "EURUSD", "GBPUSD", "USDJPY", "AUDUSD", "XAUUSD", "WTI" }, first.Select(a => a.Id));
            Assert.Equal("tts-1001", first[0].ProviderAssetCode);
            Assert.Equal(SdkResponseType.Cached, again.Type);
            Assert.Equal(first.Select(a => a.Id), second.Select(a => a.Id));
            Assert.Equal("GBPUSD", (await ServiceLocator.Resolve<IAssetService>().GetByFilterAsync(new AssetFilterDto { AssetIds = new() { "GBPUSD" } })).Single().Id);
        }

        [Fact]
        public async Task Posts_are_searched_by_text_tags_categories_and_culture_then_read_by_id()
        {
            var posts = ServiceLocator.Resolve<IPostService>();

            // Categories and tags narrow the English posts to the two expected titles, and
            // byTags[0] then supplies the id for the detail read, whose Content must carry the
            // HTML body.
            var byTags = (await posts.GetByFilterAsync(new PostFilterDto { CultureName = "en", Categories = new[] { "News", "Analysis" }, Tags = new[] { "Gold", "Oil" }, Take = 20 })).ToList();
            var byText = (await posts.GetByFilterAsync(new PostFilterDto { CultureName = "en", Query = "bitcoin", Take = 20 })).ToList();
            // Take caps the result at two, here for a different culture.
            var limited = await posts.GetByFilterAsync(new PostFilterDto { CultureName = "es", Take = 2 });
            var detail = await posts.GetByIdAsync(byTags[0].Id);

            Assert.Equal(new[] { "Gold consolidates near its record high", "Oil slips on higher stock levels" }, byTags.Select(p => p.Title));
            Assert.Contains(byText, p => p.Title.Contains("Bitcoin"));
            Assert.Equal(2, limited.Count());
            Assert.Contains("<p>Gold consolidates", detail.Content);
        }

        [Fact]
        public async Task Calendar_events_follow_the_filter()
        {
            var today = DateTime.UtcNow.Date;
            // The dates form a window from three days before to three days after today in UTC, and
            // Volatility 2 acts as a minimum, as the assertion checks >= 2.
            var filter = new EventDateFilterDto { View = 1, Countries = new[] { "US", "UK" }, Volatility = 2, StartDateUtc = today.AddDays(-3), EndDateUtc = today.AddDays(3) };

            var events = (await ServiceLocator.Resolve<ICalendarService>().GetByFilterAsync(filter)).ToList();

            Assert.NotEmpty(events);
            Assert.All(events, e =>
            {
                Assert.Contains(e.Event.InternationalCountryCode, new[] { "US", "UK" });
                Assert.True(e.Volatility >= 2);
                // The upper bound is a day past EndDateUtc, so events at any hour of the last day
                // pass.
                Assert.InRange(e.DateUtc, today.AddDays(-3), today.AddDays(4));
            });
        }

        [Fact]
        public async Task Candles_are_parsed_oldest_first()
        {
            var filter = new CandleStickFilterDto { AssetId = "tts-2001", PeriodType = CandlePeriodType.INTRADAY_60, Take = 50, StartDate = "20160101", EndDate = DateTime.UtcNow.ToString("yyyyMMdd") };

            var candles = (await ServiceLocator.Resolve<ICandleStickService>().GetByFilterAsync(filter)).ToList();

            Assert.Equal(50, candles.Count);
            // Zip pairs each candle with the next, giving 49 pairs for 50 candles. Every gap being
            // exactly one hour forward shows both the oldest-first order and the 60-minute period.
            Assert.All(candles.Zip(candles.Skip(1)), pair => Assert.Equal(TimeSpan.FromHours(1), pair.Second.DateTime - pair.First.DateTime));
        }

        [Fact]
        public async Task The_push_token_is_kept_until_it_expires()
        {
            var tokens = ServiceLocator.Resolve<IPushTokenService>();

            var first = await tokens.GetTokenAsync();
            var cached = await tokens.GetTokenAsync();
            // Waiting 2100 ms passes the two-second setting, so the third call must return a
            // different token.
            await Task.Delay(2100);
            var renewed = await tokens.GetTokenAsync();

            // Same checks for the identical instance, so the second call returned the kept object,
            // not an equal copy.
            Assert.Same(first, cached);
            Assert.NotEqual(first.Token, renewed.Token);
        }

        [Fact]
        public async Task A_refused_request_gives_the_error_type()
        {
            // Reloading settings with a wrong AuthTokenKey makes the server refuse. The REST call
            // then reports Error without throwing, and the post service returns null.
            TestApp.LoadSettings(Forex, url, ("AuthTokenKey", "wrong-key"));

            var response = await ServiceLocator.Resolve<IAssetRest>().GetAsync();

            Assert.Equal(SdkResponseType.Error, response.Type);
            Assert.Null(await ServiceLocator.Resolve<IPostService>().GetByFilterAsync(new PostFilterDto()));
        }

        [Fact]
        public async Task A_new_post_on_the_server_reaches_the_news_service_as_its_message_also_after_the_server_restarts()
        {
            // The connection is started before any post, and announcements are counted as
            // NewNewsPush entries in the recording messaging list.
            ServiceLocator.Resolve<INewsSignalrNotificationService>().InitializeConnection();
            using var http = new HttpClient { BaseAddress = new Uri(url) };
            // Counting under a lock on the same list that records sent messages lets it be read
            // while messages may still be added.
            static int Announced() { lock (TestModule.RecordingMessaging.Sent) return TestModule.RecordingMessaging.Sent.Count(m => m == "NewNewsPush"); }
            async Task<int> PostUntilAnnounced(int before)
            {
                int count = 0;
                // Posts repeat every 200 ms, up to 100 times, until the count differs from before.
                // The last count is returned, and it still equals before if all tries run out.
                for (var i = 0; i < 100 && (count = Announced()) == before; i++)
                {
                    await http.PostAsJsonAsync("/admin/posts", new { culture = "en", category = "News", tags = new[] { "EURUSD" }, title = "Breaking", summary = "Breaking.", content = "<p>Breaking</p>", authorName = "Desk", companyName = "DravaLix" });
                    await Task.Delay(200);
                }
                return count;
            }

            var announced = await PostUntilAnnounced(Announced());
            // The original server is disposed, and a new one is built on the same port and
            // assigned to the field. The client must therefore reach the same URL again, and
            // DisposeAsync later disposes the new instance.
            await server.DisposeAsync();
            server = StandIn.Server.StandInServer.Build("--Port", new Uri(url).Port.ToString());
            await server.StartAsync();

            // Passing the count from before the restart requires at least one more NewNewsPush
            // after it.
            Assert.True(await PostUntilAnnounced(announced) > announced);
        }
    }
}
