/*
 * Tests of the settings tab in the forex app. OpenSettingsAsync starts the app, agrees to the
 * terms and opens the fourth tab. The tests pick a language and check that a separate host process
 * starts in it, flip the switches for the time zone and calendar notifications, and confirm the
 * unsubscribe-all alert and the support link. Saved events are written to the local database
 * through PhoneApp.Resolve, and results are read from output lines or stored settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Mobile.ViewModels.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DravaLix.Mobile.Tests.App
{
    public class SettingsJobTests
    {
        private static async Task<(PhoneApp App, SettingsViewModel Settings)> OpenSettingsAsync()
        {
            var app = await PhoneApp.StartAsync(PhoneApp.Forex);
            await app.AgreeToTermsAsync();
            // Children[3] is Settings in the forex head's News | Rates | Calendar | Settings tabs.
            await app.Ui(() => PhoneApp.MainTab.CurrentPage = PhoneApp.MainTab.Children[3]);
            return (app, await app.WaitForViewModel<SettingsViewModel>());
        }

        /// <summary>The settings page's switches, in page order: local time zone, then calendar notifications.</summary>
        private static Xamarin.Forms.Switch SettingsSwitch(int index) => PhoneApp.Elements.OfType<Xamarin.Forms.Switch>().ElementAt(index);

        [Fact]
        public async Task The_language_chosen_in_the_popup_is_saved_and_used_at_the_next_start()
        {
            var (app, settings) = await OpenSettingsAsync();
            await using (app)
            {
                // Finds the view whose tap recognizer is bound to SelectCultureTappedCommand and
                // sends a tap through that view's first tap recognizer.
                await app.Ui(() => ((View)PhoneApp.Elements.First(e => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.Command == settings.SelectCultureTappedCommand))).GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(null));
                var selector = await app.WaitForViewModel<LanguageSelectorViewModel>();
                Assert.IsType<LanguageSelectorView>(await app.Ui(() => PhoneApp.Shown));
                // Two app languages are offered. es-ES is picked and then confirmed through the
                // button bound to ConfirmCommand.
                await app.WaitFor(() => selector.AppLanguages?.Count == 2);
                await app.Ui(() => selector.LanguageTappedCommand.Execute(selector.AppLanguages.Single(l => l.CultureCode == "es-ES")));
                await app.Ui(() => PhoneApp.Elements.OfType<Button>().Single(b => b.Command == selector.ConfirmCommand).SendClicked());

                await app.WaitFor(() => PhoneApp.Shown.BindingContext == settings && settings.SelectedLanguageName == "Español");
                string saved = null;
                // The code may be stored after the page returns, so it is read up to 100 times, 50
                // ms apart (about 5 s).
                for (var i = 0; i < 100 && (saved = (await PhoneApp.Resolve<ISettingsLocalDatabase>().GetAsync())?.LanguageCode) == null; i++)
                    await Task.Delay(50);
                Assert.Equal("es-ES", saved);
            }

            // Takes the build configuration from the folder above the test output. For
            // bin/Debug/net10.0, the parent is "Debug", so the host dll is looked up under the
            // same configuration.
            var configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var hostDll = Path.Combine(TestApp.Root, "stubs", "AndroidHost", "bin", configuration, "net10.0", "DravaLix.StandIn.AndroidHost.dll");
            // Starts the forex host in its own process on the data folder of the app just
            // disposed.
            using var phone = Process.Start(new ProcessStartInfo("dotnet", $"\"{hostDll}\" forex --data \"{app.DataRoot}\"") { RedirectStandardOutput = true });
            string line;
            // Reads lines until the first one that starts with [Screen]. If 60 s pass first, the
            // token cancels the read and the test fails. If the output ends first, line is null
            // and the assertion below fails.
            using (var timeout = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(60)))
                while ((line = await phone.StandardOutput.ReadLineAsync(timeout.Token)) != null && !line.StartsWith("[Screen]"))
                {
                }
            phone.Kill();
            // Spanish tab titles on the first screen show that the saved language was applied at
            // start.
            Assert.StartsWith("[Screen] MainTabView \"\" [Noticias | Cotizaciones | Calendario | Ajustes]", line);
        }

        [Fact]
        public async Task The_time_zone_switch_is_kept_and_turning_notifications_off_and_on_unsubscribes_and_subscribes_the_saved_events()
        {
            var (app, settings) = await OpenSettingsAsync();
            await using var _ = app;
            var saved = new Event { Id = Guid.NewGuid(), Name = "Retail Sales" };
            await PhoneApp.Resolve<ISubscribedEventLocalDatabase>().SaveAsync(saved);
            // The topic is "FX" plus the event id, upper-cased. An id starting 3f2a gives a topic
            // starting FX3F2A.
            var topic = $"FX{saved.Id}".ToUpper();

            // Switch 0 is the local time zone.
            await app.Ui(() => SettingsSwitch(0).IsToggled = true);
            await app.WaitFor(() => PhoneApp.Resolve<IUserConfigurationService>().LocaltimezoneIsActive);

            await app.Ui(() => SettingsSwitch(1).IsToggled = true);
            await app.WaitForOutput($"[Firebase] subscribed to topic {topic}");
            await app.Ui(() => SettingsSwitch(1).IsToggled = false);
            // Turning notifications on subscribes the saved event's topic, and turning them off
            // unsubscribes it. The flag ends up false.
            await app.WaitForOutput($"[Firebase] unsubscribed from topic {topic}");
            Assert.False(PhoneApp.Resolve<IUserConfigurationService>().CalendarNotificationsIsActive);
            // The saved event is removed at the end of the test.
            await PhoneApp.Resolve<ISubscribedEventLocalDatabase>().DeleteAsync(saved.Id);
        }

        [Fact]
        public async Task Unsubscribing_all_with_notifications_off_clears_the_saved_events_once_confirmed_and_contact_support_opens_the_browser()
        {
            var (app, settings) = await OpenSettingsAsync();
            await using var _ = app;
            var saved = new Event { Id = Guid.NewGuid(), Name = "Retail Sales" };
            var events = PhoneApp.Resolve<ISubscribedEventLocalDatabase>();
            await events.SaveAsync(saved);

            // With ReadsCommands on, the alert waits for an answer sent through Platform.Run. The
            // finally block turns it off even if a step fails.
            await app.Ui(() => Platform.ReadsCommands = true);
            try
            {
                await app.Ui(() => PhoneApp.Elements.OfType<Button>().Single(b => b.Command == settings.UnsubscribeAllNotificationsCommand).SendClicked());
                await app.WaitForOutput("[Alert] Settings: Do you want to cancel all calendar notifications? [Confirm] [Cancel] (answer <button>)");
                await app.Ui(() => Platform.Run("answer Confirm"));
                await app.WaitForOutput($"[Firebase] unsubscribed from topic {$"FX{saved.Id}".ToUpper()}");
                // The event may be deleted after the unsubscribe line appears, so the saved events
                // are read up to 100 times, 50 ms apart.
                for (var i = 0; i < 100 && (await events.GetAsync()).Any(e => e.Id == saved.Id); i++)
                    await Task.Delay(50);
                Assert.DoesNotContain(await events.GetAsync(), e => e.Id == saved.Id);
            }
            finally
            {
                await app.Ui(() => Platform.ReadsCommands = false);
            }

            await app.Ui(() => PhoneApp.Elements.OfType<Button>().Single(b => b.Command == settings.ContactSupportCommand).SendClicked());
            // ServerUrl is trimmed of a trailing slash, so /support joins with exactly one slash.
            await app.WaitForOutput($"[Browser] SystemPreferred {PhoneApp.ServerUrl.TrimEnd('/')}/support");
        }
    }
}
