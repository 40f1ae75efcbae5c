/*
 * Tests of the local database repositories without the phone UI. The constructor gives each test a
 * new data folder, forex settings and registered services. Each test then resolves repositories
 * from ServiceLocator and checks one behaviour: saving, filtering by ids, de-duplication, or
 * single-row storage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Tests.Helpers;
using Xunit;

namespace DravaLix.Mobile.Tests.DataAccess
{
    public class LocalDatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts on its own data folder
        /// with freshly registered services.
        /// </summary>
        public LocalDatabaseTests()
        {
            TestApp.UseNewDataFolder();
            TestApp.LoadSettings("DravaLix.Mobile.Forex.Droid", "http://127.0.0.1:1");
            TestApp.RegisterServices();
        }

        [Fact]
        public async Task Repositories_used_at_once_on_a_new_database_wait_for_its_tables()
        {
            // Both reads start before either is awaited, so two repositories meet the new database
            // at once. Each must return null instead of failing.
            var settings = ServiceLocator.Resolve<ISettingsLocalDatabase>().GetAsync();
            var filter = ServiceLocator.Resolve<ICalendarFilterLocalDatabase>().GetAsync();

            Assert.Null(await filter);
            Assert.Null(await settings);
        }

        [Fact]
        public async Task Assets_are_filtered_by_ids_then_taken_and_cleared()
        {
            var assets = ServiceLocator.Resolve<IAssetLocalDatabase>();
            await assets.ClearAsync();
            // Order is the array index: BTC 0, ETH 1, XRP 2.
            await assets.SaveAsync(new[] { "BTC", "ETH", "XRP" }.Select((id, i) => new Asset { Id = id, Name = id, Order = i }));

            // Filtering to ETH and XRP and taking one is expected to keep ETH.
            var filtered = (await assets.GetAsync(new AssetFilterDto { AssetIds = new() { "ETH", "XRP" }, Take = 1 })).ToList();

            Assert.Equal("ETH", Assert.Single(filtered).Id);
            Assert.Equal("XRP", (await assets.GetByIdAsync("XRP")).Name);
            await assets.ClearAsync();
            Assert.Empty(await assets.GetAsync());
        }

        [Fact]
        public async Task A_subscribed_event_saved_twice_is_kept_once_and_deleted_by_id()
        {
            var events = ServiceLocator.Resolve<ISubscribedEventLocalDatabase>();
            await events.ClearAsync();
            var @event = new Event { Id = Guid.NewGuid(), Name = "Rate decision" };

            await events.SaveAsync(@event);
            await events.SaveAsync(@event);

            // Saving the same event twice keeps one row and logs a warning with its id.
            Assert.Equal("Rate decision", Assert.Single(await events.GetAsync()).Name);
            Assert.Contains($"Warn: This event with id {@event.Id} is already saved.", TestModule.RecordingDeviceLogger.Lines);
            await events.DeleteAsync(@event.Id);
            Assert.Null(await events.GetByIdAsync(@event.Id));
        }

        [Fact]
        public async Task Calendar_filter_and_settings_are_kept_as_a_single_row()
        {
            var filters = ServiceLocator.Resolve<ICalendarFilterLocalDatabase>();
            var settings = ServiceLocator.Resolve<ISettingsLocalDatabase>();

            await filters.SaveAsync(new CalendarFilter { Volatility = 1, Countries = new[] { "US" } });
            await filters.SaveAsync(new CalendarFilter { Volatility = 3, Countries = new[] { "DE", "FR" } });
            await settings.SaveAsync(new SettingsApp { LanguageCode = "en" });
            await settings.SaveAsync(new SettingsApp { LanguageCode = "es" });

            var filter = await filters.GetAsync();
            // Each save replaces the single row, so the second filter (volatility 3, DE and FR)
            // and the second language are what read back.
            Assert.Equal(3, filter.Volatility);
            Assert.Equal(new[] { "DE", "FR" }, filter.Countries);
            Assert.Equal("es", (await settings.GetAsync()).LanguageCode);
            await filters.DeleteAsync();
            await settings.ClearAsync();
            // The filter and the settings each have their own removal call. After both, each read
            // returns null.
            Assert.Null(await filters.GetAsync());
            Assert.Null(await settings.GetAsync());
        }
    }
}
