/*
 * Tests presentation pieces on their own: value converters for price changes, dates, volatility
 * and country options, the event-to-command behavior, the messaging implementation, and how the
 * network issue service handles a failing strategy. The date test loads the Forex head's settings
 * and registers the shared services on the static ServiceLocator. It then flips the time zone
 * setting on the resolved user configuration service and expects the date converter's output to
 * follow it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies;
using DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Services;
using DravaLix.Mobile.Presentation.Behaviors;
using DravaLix.Mobile.Presentation.Controls;
using DravaLix.Mobile.Presentation.Converters;
using DravaLix.Mobile.Presentation.Navigation;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Mobile.ViewModels.Models.DTOs;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace DravaLix.Mobile.Tests.Presentation
{
    public class PresentationTests
    {
        /// <summary>
        /// Passes object as the target type and the invariant culture, so every converter is called
        /// the same way.
        /// </summary>
        private static object Convert(IValueConverter converter, object value, object parameter = null) =>
            converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);

        [Fact]
        public void Converters_turn_changes_dates_volatility_and_country_options_into_what_the_screens_show()
        {
            var color = new ChangeToColorConverter();
            // A positive change maps to green, a negative one to red, and a zero double to the
            // primary text color. The int 1 also gets the primary text color, so only double
            // values are expected to be colored.
            Assert.Equal(Color.FromHex(ColorResources.Green), Convert(color, 0.5));
            Assert.Equal(Color.FromHex(ColorResources.Red), Convert(color, -0.5));
            Assert.Equal(Color.FromHex(ColorResources.PrimaryTextColor), Convert(color, 0d));
            Assert.Equal(Color.FromHex(ColorResources.PrimaryTextColor), Convert(color, 1));
            var text = new ChangeToTextConverter();
            // The value is shown with two decimals, a sign and a percent sign; for example, 1.234
            // gives "+1.23%" and -0.5 gives "-0.50%". A null value shows "-".
            Assert.Equal(string.Format("+{0:0.00}%", 1.234), Convert(text, 1.234));
            Assert.Equal(string.Format("-{0:0.00}%", 0.5), Convert(text, -0.5));
            Assert.Equal("-", Convert(text, null));

            var volatility = new VolatilityToIsEnabledConverter();
            // In these cases the control is enabled when the value is above the parameter: 2
            // against "1" enables, 1 against "1" does not, and an empty parameter enables even 0.
            Assert.Equal(true, Convert(volatility, 2, "1"));
            Assert.Equal(false, Convert(volatility, 1, "1"));
            Assert.Equal(true, Convert(volatility, 0, ""));
            var option = new CountryOptionToIntConverter();
            // CountryOption.None maps to index 2; converting back, -1 gives Default and 3 gives
            // Custom.
            Assert.Equal(2, Convert(option, CountryOption.None));
            Assert.Equal(CountryOption.Default, option.ConvertBack(-1, typeof(CountryOption), null, CultureInfo.InvariantCulture));
            Assert.Equal(CountryOption.Custom, option.ConvertBack(3, typeof(CountryOption), null, CultureInfo.InvariantCulture));
            Assert.Equal(false, Convert(new ToNotBoolConverter(), true));
            // A null input comes back as null instead of being negated.
            Assert.Null(Convert(new ToNotBoolConverter(), null));
        }

        [Fact]
        public void Dates_show_in_utc_with_gmt_or_in_local_time_as_the_setting_says()
        {
            // Writes the head's settings into CrossSettings, with the server address replaced,
            // before the services that read them are registered.
            TestApp.LoadSettings(PhoneApp.Forex, "http://127.0.0.1:1");
            TestApp.RegisterServices();
            var userConfiguration = PhoneApp.Resolve<IUserConfigurationService>();
            var now = DateTime.UtcNow;
            // A time from the previous year, so the long form with month, day and year is
            // expected; the current time shows only hours and minutes.
            var lastYear = new DateTime(now.Year - 1, 3, 4, 5, 6, 0, DateTimeKind.Utc);

            userConfiguration.LocaltimezoneIsActive = false;
            // With local time off, the value is shown in UTC with a " GMT" suffix. The expected
            // string is built from the same value, so the check holds in any time zone.
            Assert.Equal(now.ToString("HH:mm") + " GMT", Convert(new DateTimeConverter(), now));
            Assert.Equal(lastYear.ToString("MMM dd yyyy, HH:mm") + " GMT", Convert(new DateTimeConverter(), lastYear));
            userConfiguration.LocaltimezoneIsActive = true;
            // With local time on there is no suffix, and the value is converted with ToLocalTime.
            Assert.Equal(lastYear.ToLocalTime().ToString("MMM dd yyyy, HH:mm"), Convert(new DateTimeConverter(), lastYear));
            // A value that is not a DateTime yields an empty string.
            Assert.Equal(string.Empty, Convert(new DateTimeConverter(), "not a date"));
        }

        [Fact]
        public void EventToCommandBehavior_passes_the_converted_event_argument_or_its_own_parameter()
        {
            object received = null;
            var bar = new SearchBar();
            // The converter turns the TextChanged event arguments into the new text, which is what
            // the command receives.
            var behavior = new EventToCommandBehavior { EventName = "TextChanged", Converter = new TextChangedEventArgsToTextConverter(), Command = new Command(p => received = p) };
            bar.Behaviors.Add(behavior);

            bar.Text = "gold";
            Assert.Equal("gold", received);

            // Once CommandParameter is set, it is passed instead of the converted event argument.
            behavior.CommandParameter = true;
            bar.Text = "oil";
            Assert.Equal(true, received);
        }

        private class Sender
        {
        }

        [Fact]
        public void Messaging_delivers_to_subscribers_of_the_message_and_sender_until_they_unsubscribe()
        {
            IMessaging messaging = new Mobile.Presentation.Events.Messaging();
            var subscriber = new object();
            var from = new Sender();
            var received = new System.Collections.Generic.List<string>();
            // The "Count" subscription takes any Sender; the "Ping" subscription is limited to the
            // one instance in from.
            messaging.Subscribe<Sender, int>(subscriber, "Count", (s, n) => received.Add("any " + n));
            messaging.Subscribe<Sender>(subscriber, "Ping", s => received.Add("from"), from);

            // Of the four sends, the first reaches the Count callback. The second is skipped
            // because it comes from another Sender instance. The third reaches the Ping callback,
            // and the last is dropped after unsubscribing.
            messaging.Send(new Sender(), "Count", 1);
            messaging.Send(new Sender(), "Ping");
            messaging.Send(from, "Ping");
            messaging.Unsubscribe<Sender, int>(subscriber, "Count");
            messaging.Send(from, "Count", 2);

            Assert.Equal(new[] { "any 1", "from" }, received);
        }

        private class AlertFailingOnce : INetworkIssueStrategy
        {
            public int Alerts;

            public bool IsMatch(NetworkStatusDto networkStatusDto) => true;

            /// <summary>
            /// The first call throws at once, before any task is returned; later calls succeed.
            /// </summary>
            public Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto) =>
                ++Alerts == 1 ? throw new InvalidOperationException("The alert could not be shown.") : Task.FromResult(true);
        }

        [Fact]
        public async Task A_network_alert_that_fails_leaves_later_statuses_handled_and_retried()
        {
            var strategy = new AlertFailingOnce();
            var service = new NetworkIssueService(new[] { strategy });
            var retried = false;

            // The strategy's exception comes out of CheckNetworkStatus unchanged.
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.CheckNetworkStatus(new NetworkStatusDto()));
            await service.CheckNetworkStatus(new NetworkStatusDto { RetryCallback = () => retried = true });

            // After the failure, a later status still reaches the strategy, and the service runs
            // the retry callback carried on the DTO.
            Assert.Equal(2, strategy.Alerts);
            Assert.True(retried);
        }
    }
}
