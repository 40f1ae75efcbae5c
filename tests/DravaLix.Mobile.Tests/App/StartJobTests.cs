/*
 * Tests of a first start. The terms page comes first. Agreeing opens the head's tabs on the news
 * list and stores the GDPR status as accepted. Disagreeing brings an alert, and choosing to quit
 * closes the app with the status stored as rejected.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class StartJobTests
    {
        [Theory]
        [InlineData(PhoneApp.Forex, "[News | Rates | Calendar | Settings]")]
        [InlineData(PhoneApp.Cryptos, "[News | Rates | Settings]")]
        public async Task A_first_start_shows_the_terms_and_agreeing_opens_the_app_tabs(string head, string tabs)
        {
            // Counting the output lines before the start lets the check below skip lines written
            // earlier.
            var before = PhoneApp.Output.Count;
            await using var app = await PhoneApp.StartAsync(head);
            await app.WaitForOutput("[Screen] NavigationView \"Terms and Conditions\" > TermsConditionsView");

            await app.Ui(() => PhoneApp.Tap("TermsConditionsAgreeButton"));

            // Both heads open on the news list. The crypto head lists no Calendar tab.
            await app.WaitFor(() => PhoneApp.Output.Skip(before).Any(l => l.StartsWith($"[Screen] MainTabView \"\" {tabs} > NavigationView \"News\" > NewsListView")));
            Assert.Equal(GDPRStatusType.Accepted, PhoneApp.Resolve<IGDPRLicenseService>().Get());
            // Work on a new thread looks up its texts in the app's language too.
            Assert.Equal(CultureInfo.DefaultThreadCurrentCulture.Name, CultureInfo.DefaultThreadCurrentUICulture?.Name);
        }

        [Fact]
        public async Task Disagreeing_asks_again_and_quitting_closes_the_app()
        {
            await using var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            var finished = new TaskCompletionSource<bool>();
            // The task completes when the host reports that the app has finished.
            app.Host.Finished += () => finished.TrySetResult(true);
            await app.WaitForOutput("[Screen] NavigationView \"Terms and Conditions\"");

            await app.Ui(() => PhoneApp.Tap("TermsConditionsDisagreeButton"));

            // Waits up to 10 s for the close. On a timeout, the message shows the last 15 output
            // lines.
            Assert.True(await Task.WhenAny(finished.Task, Task.Delay(10000)) == finished.Task, string.Join("\n", PhoneApp.Output.Skip(PhoneApp.Output.Count - 15)));
            Assert.Contains("[Alert] DravaLix: If you do not agree, the app will close. Do you want to quit? [Agree] [Quit the app] -> Quit the app", PhoneApp.Output);
            Assert.Equal(GDPRStatusType.Rejected, PhoneApp.Resolve<IGDPRLicenseService>().Get());
        }
    }
}
