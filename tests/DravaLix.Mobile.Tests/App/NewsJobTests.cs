/*
 * Tests of the news tab in the forex app. Each test opens the list with OpenNewsAsync and then
 * drives the page through taps, toolbar items, commands, or HTTP posts to the server's
 * /admin/posts endpoint. It checks the non-ad titles that Titles reads from the view model.
 * FindBadge searches the rendered Android view tree for the unread badge. The tag filter test
 * restarts the app on the same data folder to show that the choice was stored.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class NewsJobTests
    {
        /// <summary>
        /// The English forex titles in list order. The list test compares them exactly, and the
        /// search test uses them to check that clearing the text brings all of them back.
        /// </summary>
        private static readonly string[] EnglishForexNews =
        {
            "Euro climbs as the central bank holds rates", "Gold consolidates near its record high", "Oil slips on higher stock levels",
            "EUR/USD weekly outlook: range trading ahead", "Rate decision due on Thursday"
        };

        /// <summary>
        /// A null data folder means a first start, so the terms are agreed to. With a kept folder,
        /// the terms step is skipped. The method waits until NewsModels is set, so callers can read
        /// titles right away.
        /// </summary>
        private static async Task<(PhoneApp App, NewsListViewModel News)> OpenNewsAsync(string head = PhoneApp.Forex, string dataFolder = null)
        {
            var app = await PhoneApp.StartAsync(head, dataFolder);
            if (dataFolder == null)
                await app.AgreeToTermsAsync();
            var news = await app.WaitForViewModel<NewsListViewModel>();
            await app.WaitFor(() => news.NewsModels != null);
            return (app, news);
        }

        /// <summary>
        /// Rows shown as text ads are dropped, so comparisons cover real posts only.
        /// </summary>
        private static string[] Titles(NewsListViewModel news) => news.NewsModels.Where(n => !n.ShowAsTextAd).Select(n => n.Title).ToArray();

        [Fact]
        public async Task The_news_list_shows_the_posts_of_the_culture_and_categories_and_a_pushed_post_raises_the_badge_until_refreshed()
        {
            var (app, news) = await OpenNewsAsync();
            await using var _ = app;
            Assert.Equal(EnglishForexNews, await app.Ui(() => Titles(news)));

            using var http = new HttpClient { BaseAddress = new System.Uri(PhoneApp.ServerUrl) };
            // The hub connection is made at start; posts are sent until the app is subscribed.
            for (var i = 0; i < 50 && await app.Ui(() => news.Count) == null; i++)
            {
                // The loop ends once news.Count is no longer null, or after 50 rounds 200 ms apart
                // (about 10 s). Each round posts the same breaking post, so several copies may
                // reach the server before one is counted.
                await http.PostAsJsonAsync("/admin/posts", new { culture = "en", category = "News", tags = new[] { "EURUSD" }, title = "Breaking: euro jumps", summary = "Euro jumps.", content = "<p>Euro jumps</p>", authorName = "Desk", companyName = "DravaLix" });
                await Task.Delay(200);
            }
            var count = await app.Ui(() => news.Count);
            // Searches the main tab's rendered view for the badge. If that view is not a
            // ViewGroup, the badge reads as null.
            var badge = await app.Ui(() => ((Xamarin.Forms.Platform.Android.IVisualElementRenderer)Xamarin.Forms.Platform.Android.Platform.GetRenderer(PhoneApp.MainTab)).View is Android.Views.ViewGroup root
                ? FindBadge(root) : null);
            Assert.NotNull(count);
            // The badge text must match the count held by the view model, and the count must be
            // set by now.
            Assert.Equal(count, badge);

            await app.Ui(() => news.RefreshDataCommand.Execute(null));
            // Refreshing resets the count to null, and the pushed post then heads the list.
            await app.WaitFor(() => news.Count == null);
            Assert.Equal("Breaking: euro jumps", await app.Ui(() => Titles(news)[0]));
        }

        /// <summary>
        /// Walks the tree depth first, checking each child and descending into it before moving on
        /// to the next sibling. Returns the first BadgeView's text, or null if the tree holds none.
        /// </summary>
        private static string FindBadge(Android.Views.ViewGroup group)
        {
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (child is Base.Droid.Extensions.BadgeView badge)
                    return badge.Text;
                // A nested group with no badge yields null, so the loop goes on to the next
                // sibling.
                if (child is Android.Views.ViewGroup inner && FindBadge(inner) is string text)
                    return text;
            }
            return null;
        }

        [Fact]
        public async Task Searching_text_shows_the_matching_posts_and_clearing_it_shows_all_again()
        {
            var (app, news) = await OpenNewsAsync();
            await using var _ = app;

            // The second toolbar item opens the search bar.
            await app.Ui(() => ((IMenuItemController)PhoneApp.Shown.ToolbarItems[1]).Activate());
            await app.Ui(() =>
            {
                var bar = (SearchBar)PhoneApp.Elements.First(e => e.AutomationId == "SearchNewsBar");
                bar.Text = "gold";
                // Pressing the search button after setting the text starts the query.
                bar.OnSearchButtonPressed();
            });
            await app.WaitFor(() => Titles(news).Length == 1);
            Assert.Equal("Gold consolidates near its record high", await app.Ui(() => Titles(news)[0]));

            await app.Ui(() => ((SearchBar)PhoneApp.Elements.First(e => e.AutomationId == "SearchNewsBar")).Text = "");
            // The text is cleared without a button press. All(Contains) is used instead of
            // equality, so extra posts such as pushed ones do not fail the check.
            await app.WaitFor(() => EnglishForexNews.All(Titles(news).Contains));
        }

        [Fact]
        public async Task The_tag_filter_lists_the_configured_tags_filters_the_news_and_is_remembered()
        {
            var (app, news) = await OpenNewsAsync();
            // The data folder is kept before the block disposes the app, so the restart below
            // reads the same stored filter.
            var dataFolder = app.DataRoot;
            await using (app)
            {
                await app.Ui(() => PhoneApp.Tap("FilterNewsToolbarButton"));
                var filter = await app.WaitForViewModel<NewsFilterViewModel>();
                await app.WaitFor(() => filter.Tags != null);
                // The tags are listed in their configured order.
                Assert.Equal(new[] { "Oil", "Central banks", "Gold", "EURUSD" }, await app.Ui(() => filter.Tags.Select(t => t.CategoryName).ToArray()));

                await app.Ui(() => PhoneApp.TapRow("CategoryList", filter.Tags.First(t => t.CategoryName == "Oil")));
                await app.Ui(() => PhoneApp.Tap("NewsFilterConfirmButton"));
                // After confirming, the list page must be shown again with only the Oil post.
                await app.WaitFor(() => PhoneApp.Shown.BindingContext == news && Titles(news).Length == 1);
                Assert.Equal("Oil slips on higher stock levels", await app.Ui(() => Titles(news)[0]));
                // The choice is stored in user configuration as the bare tag name.
                Assert.Equal(new[] { "Oil" }, PhoneApp.Resolve<IUserConfigurationService>().GetUserFilteredNewsTags());
            }

            // Restarts on the kept folder. OpenNewsAsync skips the terms, and the list opens
            // already filtered.
            var (again, newsAgain) = await OpenNewsAsync(PhoneApp.Forex, dataFolder);
            await using var __ = again;
            Assert.Equal(new[] { "Oil slips on higher stock levels" }, await again.Ui(() => Titles(newsAgain)));
        }

        [Fact]
        public async Task A_post_opens_styled_with_its_neighbours_loaded_shares_and_a_tag_tap_searches_it()
        {
            var (app, news) = await OpenNewsAsync();
            await using var _ = app;
            var tapped = await app.Ui(() => news.NewsModels.First(n => n.Title == "Gold consolidates near its record high"));
            var titles = await app.Ui(() => Titles(news));
            // at is the tapped post's index among the non-ad titles. The carousel's Models are
            // expected to follow the same order.
            var at = Array.IndexOf(titles, tapped.Title);

            await app.Ui(() => PhoneApp.TapRow("NewsList", news.NewsModels.First(n => n.Title == tapped.Title)));
            var detail = await app.WaitForViewModel<NewsDetailCarouselViewModel>();
            // The carousel holds every post but loads content only around the current one. Skip(at
            // - 1).Take(3) covers at - 1 to at + 1. With Gold at index 1, that is models 0 to 2.
            // If at were 0, Skip(-1) would skip nothing and check models 0 to 2.
            await app.WaitFor(() => detail.Models?.Count == titles.Length && detail.Models.Skip(at - 1).Take(3).All(m => m.HtmlContent != null));
            // Model at + 3 lies outside the loaded window, so its content must still be null.
            Assert.Null(await app.Ui(() => detail.Models[at + 3].HtmlContent));
            var current = await app.Ui(() => detail.Models[detail.CurrentPosition]);
            Assert.Equal(tapped.Title, current.Title);
            // The post's HTML is wrapped with a style block for the body font.
            Assert.Contains("<style>body { font-family", current.HtmlContent);
            Assert.Contains("<p>Gold consolidates near its record high.</p>", current.HtmlContent);
            // Platform.Run("screen") writes the screen tree to the output, where the detail page's
            // text "|   Market Desk" is expected.
            await app.Ui(() => Xamarin.Forms.Platform.Android.Platform.Run("screen"));
            Assert.Contains("|   Market Desk", PhoneApp.Output);

            await app.Ui(() => PhoneApp.Elements.OfType<CarouselView.FormsPlugin.Abstractions.CarouselViewControl>().Single().Position = at + 2);
            // Moving two ahead to at + 2 must load at + 3 in turn. With at = 1, that is position 3
            // loading model 4.
            await app.WaitFor(() => detail.CurrentPosition == at + 2 && detail.Models[at + 3].HtmlContent != null);

            await app.Ui(() => PhoneApp.Tap("NewsDetailShareToolbarButton"));
            await app.WaitForOutput($"[Share] Share forex news");
            // The share uses the current post: its line ends with /news/ and the id of the model
            // at at + 2.
            Assert.Contains(PhoneApp.Output, l => l.StartsWith("[Share]") && l.EndsWith($"/news/{detail.Models[at + 2].Id}"));

            // A tag found in no title: the search finds the posts that carry it.
            await app.Ui(() => detail.TagTappedCommand.Execute("Central banks"));
            // The tag tap returns to the list with the tag as the search text, and two posts carry
            // that tag.
            await app.WaitFor(() => PhoneApp.Shown.BindingContext == news && news.TextToSearch == "Central banks" && Titles(news).Length == 2);
            // The output must show that the keyboard was hidden on the way.
            Assert.Contains("[Keyboard] hidden", PhoneApp.Output);
        }
    }
}
