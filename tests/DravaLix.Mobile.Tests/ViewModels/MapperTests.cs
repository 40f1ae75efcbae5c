/*
 * Unit tests that build inputs by hand and run the view-model mappers directly. They check how
 * push data, posts, calendar countries, assets, candle periods and event dates are converted, and
 * which malformed or empty inputs give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Configuration.Models;
using DravaLix.Mobile.ViewModels.Mappers.Implementations;
using DravaLix.Mobile.ViewModels.Models.Response;
using Xunit;

namespace DravaLix.Mobile.Tests.ViewModels
{
    public class MapperTests
    {
        [Fact]
        public void A_push_message_becomes_a_tick_and_a_malformed_one_is_dropped()
        {
            var mapper = new TTPushResponseMapper();
            // Builds a push for symbol 1001 where only Last and DateTime vary, with High set to
            // the non-numeric n/a.
            TTPushResponse Push(string last, string dateTime) => new TTPushResponse
            {
                Channel = "/teletrader/symbols/1001",
                Data = new TTDataPushResponse { SymbolId = 1001, Last = last, DateTime = dateTime, Open = "1.08", Change = "-0.0021", ChangePercent = "-0.19", High = "n/a" }
            };

            // Traced: symbol 1001 becomes tts-1001, and Last 1.0850 parses to 1.085. The day-first
            // date 14.12.2026 09:30:15 gives 14 December 2026, and n/a for High and a missing Low
            // both become null.
            var tick = mapper.Convert(Push("1.0850", "14.12.2026 09:30:15"));

            Assert.Equal("tts-1001", tick.ProviderAssetCode);
            Assert.Equal(1.085, tick.Last);
            Assert.Equal(new DateTime(2026, 12, 14, 9, 30, 15), tick.DateTime);
            Assert.Equal(-0.19, tick.ChangePercent);
            Assert.Equal(1.08, tick.Open);
            Assert.Null(tick.High);
            Assert.Null(tick.Low);
            // An unparsable price, an ISO-style date instead of the day-first format, and a push
            // with no Data each make Convert return null rather than a partial tick.
            Assert.Null(mapper.Convert(Push("not a price", "14.12.2026 09:30:15")));
            Assert.Null(mapper.Convert(Push("1.0850", "2026-12-14T09:30:15")));
            Assert.Null(mapper.Convert(new TTPushResponse()));
        }

        [Fact]
        public void A_post_becomes_a_news_model_with_its_tags()
        {
            var post = new PostSimple { Id = Guid.NewGuid(), Title = "Gold", AuthorName = "Desk", PublicationTime = DateTime.UtcNow, Tags = new[] { "Gold", "Oil" }, FullUrl = new Uri("http://news.invalid/1") };

            var model = new NewsModelMapper().Convert(post);

            Assert.Equal(post.Id, model.Id);
            Assert.Equal(new[] { "Gold", "Oil" }, model.Tags);
            Assert.Equal(post.FullUrl, model.Url);
            // A null post gives a null model.
            Assert.Null(new NewsModelMapper().Convert(null));
        }

        [Fact]
        public void Countries_and_assets_become_filter_rows_with_their_selection()
        {
            var countries = new CountryFilterMapper();
            var assets = new AssetFilterMapper();

            // Configured countries keep their Checked flag as IsSelected, while a saved list of
            // codes marks each code selected. An empty saved list gives null, not an empty
            // sequence.
            var configured = countries.Convert(new List<CalendarCountryConfig> { new CalendarCountryConfig { Code = "US", Checked = true }, new CalendarCountryConfig { Code = "JP" } });
            var saved = countries.Convert(new List<string> { "UK" }).ToList();

            Assert.Equal(new[] { ("US", true), ("JP", false) }, configured.Select(c => (c.Code, c.IsSelected)));
            Assert.True(Assert.Single(saved).IsSelected);
            Assert.Null(countries.Convert(new List<string>()));
            // An asset counts as selected only if its Id appears in the list with the same case,
            // so eurusd does not match, and a null list selects nothing.
            Assert.True(assets.Convert(new Asset { Id = "EURUSD", Name = "EUR/USD" }, new[] { "EURUSD" }).IsSelected);
            Assert.False(assets.Convert(new Asset { Id = "EURUSD" }, new[] { "eurusd" }).IsSelected);
            Assert.False(assets.Convert(new Asset { Id = "EURUSD" }, null).IsSelected);
        }

        [Fact]
        public void Every_candle_period_has_its_own_label()
        {
            var mapper = new CandlePeriodTypeMapper();

            // Enum values come back in declaration order, so the eight expected labels follow the
            // enum, each a count plus a singular or plural unit from AppResources.
            var labels = Enum.GetValues(typeof(CandlePeriodType)).Cast<CandlePeriodType>().Select(mapper.Convert).ToList();

            Assert.Equal(new[] { "1 " + AppResources.Minute, "5 " + AppResources.Minutes, "15 " + AppResources.Minutes, "30 " + AppResources.Minutes,
                "1 " + AppResources.Hour, "4 " + AppResources.Hours, "1 " + AppResources.Day, "1 " + AppResources.Week }, labels);
            // A value outside the enum maps to the InvalidPeriodType text.
            Assert.Equal(AppResources.InvalidPeriodType, mapper.Convert((CandlePeriodType)99));
        }

        [Fact]
        public void An_event_date_becomes_a_model_and_one_without_its_event_is_dropped()
        {
            var mapper = new EventDateModelMapper();
            var eventDate = new EventDate { Id = Guid.NewGuid(), DateUtc = DateTime.UtcNow, Volatility = 3, Actual = 1.5m, Event = new Event { Id = Guid.NewGuid(), Name = "CPI", InternationalCountryCode = "US", IsSubscribed = true } };

            var model = mapper.Convert(eventDate);

            // Name and country come from the nested Event, Volatility and the subscription flag
            // carry over, and the Url ends with the event id.
            Assert.Equal(("CPI", "US", 3, true), (model.EventName, model.CountryCode, model.Volatility, model.IsSubscribedToNotification));
            Assert.EndsWith(eventDate.Event.Id.ToString(), model.Url);
            // Converting the model back yields an object whose Id is the event's id, not the event
            // date's.
            Assert.Equal(eventDate.Event.Id, mapper.Convert(model).Id);
            // An event date with no Event is dropped as null.
            Assert.Null(mapper.Convert(new EventDate { Id = Guid.NewGuid() }));
        }
    }
}
