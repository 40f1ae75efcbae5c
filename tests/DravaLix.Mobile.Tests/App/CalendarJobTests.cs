using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Presentation.Controls;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.Models;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.StandIn.Server;
using Xamarin.Forms;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class CalendarJobTests
    {
        /// <summary>
        /// Starts the Forex app, accepts the terms, switches to the third main tab and waits until
        /// its navigation root is a TabbedPage. The caller owns the returned app and must dispose
        /// it.
        /// </summary>
        private static async Task<(PhoneApp App, TabbedPage Tabs)> OpenCalendarAsync()
        {
            var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            await app.AgreeToTermsAsync();
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[2]);
            var tabs = await app.WaitFor(() => ((NavigationPage)PhoneApp.MainTab.CurrentPage).RootPage as TabbedPage, t => t != null);
            return (app, tabs);
        }

        /// <summary>
        /// Keeps waiting while CalendarDayModels is null, loading has not finished or a refresh is
        /// running. It then flattens the day groups into one array of events.
        /// </summary>
        private static Task<EventDateModel[]> EventsOf(PhoneApp app, CalendarBaseViewModel calendar) =>
            app.WaitFor(() => calendar.CalendarDayModels?.SelectMany(d => d).ToArray(), events => events != null && calendar.IsLoaded && !calendar.IsRefreshing);

        [Fact]
        public async Task The_calendar_tabs_show_now_today_and_this_week_grouped_by_day_and_a_pushed_event_raises_the_badge()
        {
            var (app, tabs) = await OpenCalendarAsync();
            await using var _ = app;
            Assert.Equal(new[] { "NOW", "TODAY", "THIS WEEK" }, await app.Ui(() => tabs.Children.Select(c => c.Title).ToArray()));
            var today = DateTime.UtcNow.Date;
            // DayOfWeek counts Sunday as 0, so this week starts on Sunday: on a Wednesday the
            // range starts three days back.
            var weekStart = today.AddDays(-(int)today.DayOfWeek);

            // Each tuple is a tab index and the window its events must fall in. Tab 0 mirrors the
            // server's view 0 window of twelve hours either side of now.
            foreach (var (tab, from, to) in new[] { (0, DateTime.UtcNow.AddHours(-12), DateTime.UtcNow.AddHours(12)), (1, today, today.AddDays(1)), (2, weekStart, weekStart.AddDays(7)) })
            {
                await app.Ui(() => tabs.CurrentPage = tabs.Children[tab]);
                var calendar = (CalendarBaseViewModel)await app.Ui(() => tabs.Children[tab].BindingContext);
                var events = await EventsOf(app, calendar);
                Assert.NotEmpty(events);
                Assert.All(events, e => Assert.InRange(e.DateUtc, from.AddMinutes(-1), to));
                Assert.All(events, e => Assert.Contains(e.CountryCode, new[] { "US", "EMU", "UK" }));
                // Every day group must hold events of a single UTC date.
                Assert.All(await app.Ui(() => calendar.CalendarDayModels.ToArray()), day => Assert.Single(day.Select(e => e.DateUtc.Date).Distinct()));
            }

            var list = (CalendarListViewModel)await app.Ui(() => tabs.BindingContext);
            using var http = new HttpClient { BaseAddress = new Uri(PhoneApp.ServerUrl) };
            // Posts a new event every 200 ms, up to 50 times (about ten seconds), until the list
            // view model's Count stops being null; the test name reads that value as the badge.
            // The /admin paths lie outside the server's /api authorization check, so no header is
            // sent. Each post enqueues one more event and sends CalendarPushEvent to all
            // CalendarHub clients.
            for (var i = 0; i < 50 && await app.Ui(() => list.Count) == null; i++)
            {
                await http.PostAsJsonAsync("/admin/events", new { name = "Flash PMI", description = "Flash PMI.", country = "US", countryName = "United States", currency = "USD", volatility = 2, dateUtc = DateTime.UtcNow.AddMinutes(30), consensus = 50.1, previous = 49.8 });
                await Task.Delay(200);
            }
            Assert.NotNull(await app.Ui(() => list.Count));
            var now = (CalendarBaseViewModel)await app.Ui(() => tabs.Children[0].BindingContext);
            // Reloads NOW from the server. The pushed event, dated 30 minutes ahead, lies inside
            // that tab's twelve-hour window, so the reloaded list should contain it.
            await app.Ui(() => now.RefreshDataCommand.Execute(null));
            await app.WaitFor(() => now.CalendarDayModels.SelectMany(d => d).Any(e => e.EventName == "Flash PMI"));
        }

        [Fact]
        public async Task The_calendar_filter_sets_impact_and_countries_and_is_kept_in_the_database()
        {
            var (app, tabs) = await OpenCalendarAsync();
            await using var _ = app;
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            // The THIS WEEK page has exactly one toolbar item, and activating it opens the filter
            // page.
            await app.Ui(() => ((IMenuItemController)tabs.Children[2].ToolbarItems.Single()).Activate());
            var filter = await app.WaitForViewModel<CalendarFilterViewModel>();
            await app.WaitFor(() => filter.Countries != null);

            await app.Ui(() =>
            {
                // Picks the impact button whose parameter is "3" and the second option of the
                // page's only OptionSelector. The next assert expects every country to be selected
                // after that.
                PhoneApp.Elements.OfType<FXButton>().Single(b => (string)b.CommandParameter == "3").SendClicked();
                PhoneApp.Elements.OfType<OptionSelector>().Single().Select(1);
            });
            Assert.True(await app.Ui(() => filter.Countries.All(c => c.IsSelected)));
            await app.Ui(() => PhoneApp.Tap("CalendarFilterConfirmButton"));

            Domain.Entities.Calendar.CalendarFilter saved = null;
            // The filter is saved asynchronously after confirming, so the database is polled up to
            // 100 times at 50 ms, about five seconds.
            for (var i = 0; i < 100 && (saved = await PhoneApp.Resolve<ICalendarFilterLocalDatabase>().GetAsync()) == null; i++)
                await Task.Delay(50);
            Assert.Equal(3, saved.Volatility);
            Assert.Equal(new[] { "DE", "EMU", "JP", "UK", "US" }, saved.Countries.OrderBy(c => c));
            var thisWeek = (CalendarBaseViewModel)await app.Ui(() => tabs.Children[2].BindingContext);
            // The server keeps only events whose volatility is at least the requested value, so
            // once the reload arrives every shown event should be 3 or higher.
            await app.WaitFor(() => thisWeek.CalendarDayModels?.SelectMany(d => d).All(e => e.Volatility >= 3) == true);
            var events = await EventsOf(app, thisWeek);
            // JP and DE are outside the default US, EMU and UK, so seeing either one shows that
            // the wider country list reached the request.
            Assert.Contains(events, e => e.CountryCode == "JP" || e.CountryCode == "DE");

            // A setting that forces a reload keeps the saved filter.
            var before = await app.Ui(() => thisWeek.CalendarDayModels);
            // The reload is detected below by CalendarDayModels being replaced: the check compares
            // by reference against before.
            PhoneApp.Resolve<IUserConfigurationService>().LocaltimezoneIsActive = true;
            await app.Ui(() => tabs.CurrentPage = tabs.Children[1]);
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            await app.WaitFor(() => thisWeek.CalendarDayModels != before && !thisWeek.IsRefreshing);
            Assert.All(await EventsOf(app, thisWeek), e => Assert.True(e.Volatility >= 3));

            // So does the Calendar tab chosen again with THIS WEEK on show.
            before = await app.Ui(() => thisWeek.CalendarDayModels);
            PhoneApp.Resolve<IUserConfigurationService>().LocaltimezoneIsActive = false;
            // The time-zone setting is put back first; then leaving for the first main tab and
            // coming back should reload THIS WEEK.
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[0]);
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[2]);
            await app.WaitFor(() => thisWeek.CalendarDayModels != before && !thisWeek.IsRefreshing);
            // Removes the saved filter so later tests start from the default countries and impact.
            await PhoneApp.Resolve<ICalendarFilterLocalDatabase>().DeleteAsync();
        }

        [Fact]
        public async Task An_event_opens_in_the_detail_carousel_and_subscribing_adds_its_topic_and_row()
        {
            var (app, tabs) = await OpenCalendarAsync();
            await using var _ = app;
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            var week = (CalendarBaseViewModel)await app.Ui(() => tabs.Children[2].BindingContext);
            await EventsOf(app, week);

            var (chosen, count) = await app.Ui(() =>
            {
                var shown = week.CalendarDayModels.SelectMany(d => d).ToList();
                // Taps the second event, so the carousel must open at position 1 with one page for
                // each shown event.
                week.ItemTappedCommand.Execute(shown[1]);
                return (shown[1], shown.Count);
            });
            var detail = await app.WaitForViewModel<CalendarDetailCarouselViewModel>();
            await app.WaitFor(() => detail.Models?.Count == count && detail.CurrentPosition == 1);
            // The topic is FX plus the event id, uppercased. The same string is matched in the
            // Firebase output lines.
            var topic = $"FX{chosen.EventId}".ToUpper();

            // The first click on the button bound to this event subscribes and the second one
            // unsubscribes. Each is checked by the Firebase output line, the model's flag and the
            // subscribed-event database row.
            await app.Ui(() => PhoneApp.Elements.OfType<Button>().Single(b => b.CommandParameter == chosen).SendClicked());
            await app.WaitForOutput($"[Firebase] subscribed to topic {topic}");
            await app.WaitFor(() => chosen.IsSubscribedToNotification);
            Assert.NotNull(await PhoneApp.Resolve<ISubscribedEventLocalDatabase>().GetByIdAsync(chosen.EventId));

            await app.Ui(() => PhoneApp.Elements.OfType<Button>().Single(b => b.CommandParameter == chosen).SendClicked());
            await app.WaitForOutput($"[Firebase] unsubscribed from topic {topic}");
            await app.WaitFor(() => !chosen.IsSubscribedToNotification);
            Assert.Null(await PhoneApp.Resolve<ISubscribedEventLocalDatabase>().GetByIdAsync(chosen.EventId));
        }

        [Fact]
        public async Task A_load_that_failed_after_the_filter_changed_is_tried_again_when_the_tab_appears_again()
        {
            // Runs its own StandInServer on a free port, apart from the one at PhoneApp.ServerUrl,
            // so it can be stopped and started again on the same port. "--Port" feeds the Port
            // setting that Build passes to UseUrls.
            var port = TestHttpServer.FreePort();
            var gateway = StandInServer.Build("--Port", port.ToString());
            await gateway.StartAsync();
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex, null, ("MobileGatewayBaseUrl", $"http://127.0.0.1:{port}"));
            await app.AgreeToTermsAsync();
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[2]);
            var tabs = await app.WaitFor(() => ((NavigationPage)PhoneApp.MainTab.CurrentPage).RootPage as TabbedPage, t => t != null);
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            var week = (CalendarBaseViewModel)await app.Ui(() => tabs.Children[2].BindingContext);
            await EventsOf(app, week);

            // The server goes down and a filter is chosen: the load it brings fails.
            await gateway.DisposeAsync();
            // The filter is written straight into the database with US and CA at volatility 3.
            // Switching tabs away and back then brings a load that fails, since nothing listens on
            // the port.
            await PhoneApp.Resolve<ICalendarFilterLocalDatabase>().SaveAsync(new Domain.Entities.Calendar.CalendarFilter { Volatility = 3, Countries = new[] { "US", "CA" } });
            await app.Ui(() => tabs.CurrentPage = tabs.Children[1]);
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            // A failed load leaves IsLoaded false once refreshing has stopped.
            await app.WaitFor(() => !week.IsLoaded && !week.IsRefreshing);

            // Back up, with an event of a country that has no flag: the tab loads again when it appears.
            gateway = StandInServer.Build("--Port", port.ToString());
            // A rebuilt server reads data.json afresh and keeps none of the events posted earlier,
            // so the CA event is posted after the start.
            await gateway.StartAsync();
            using var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
            // Fields left out are filled by Complete from the data file's first event: strings
            // become empty, arrays become empty and other values become null. Dated now and at
            // volatility 3, the event passes the saved filter and lies inside this week.
            await http.PostAsJsonAsync("/admin/events", new { name = "Housing Starts", country = "CA", countryName = "Canada", currency = "CAD", volatility = 3, dateUtc = DateTime.UtcNow });
            await app.Ui(() => tabs.CurrentPage = tabs.Children[1]);
            await app.Ui(() => tabs.CurrentPage = tabs.Children[2]);
            // Switching tabs away and back again is what brings the retry. The retried load must
            // include the CA event and respect the saved filter.
            var events = await EventsOf(app, week);
            Assert.Contains(events, e => e.CountryCode == "CA");
            Assert.All(events, e => Assert.True(e.Volatility >= 3));
            // Removes the saved filter and stops this test's own server.
            await PhoneApp.Resolve<ICalendarFilterLocalDatabase>().DeleteAsync();
            await gateway.DisposeAsync();
        }
    }
}
