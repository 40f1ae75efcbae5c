/*
 * Checks three foundation pieces. Module registration through AddDORVEREN applies modules in the
 * order given, so the last registration of a service is the one resolved. The standard Convert
 * writes camel-case JSON and turns parsed dates into UTC. CleanScriptTags strips script elements
 * whatever the case of their tags.
 */
using System;
using System.Linq;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Serialization.Abstractions.Standard;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DravaLix.Mobile.Tests.Foundation
{
    public class FoundationTests
    {
        public class Sample
        {
            public string AssetName { get; set; }
            public DateTime Date { get; set; }
        }

        /// <summary>
        /// Adds nothing to the base class, so only its exact type tells a resolved instance apart
        /// from the base Convert; IsType checks the exact type, not assignability.
        /// </summary>
        private class UpperConvert : Serialization.Standard.Convert { }

        private class OverridingModule : IModule
        {
            /// <summary>
            /// Registers UpperConvert as a transient IConvert; whether it wins depends only on
            /// where this module sits among the AddDORVEREN arguments.
            /// </summary>
            public void Register(DravaLix.DependencyInjection.Abstractions.Standard.IServiceCollection services) =>
                services.AddTransient<IConvert, UpperConvert>();
        }

        [Fact]
        public void AddDORVEREN_registers_modules_in_order_and_the_later_registration_wins()
        {
            IServiceProvider first = new Microsoft.Extensions.DependencyInjection.ServiceCollection()
                .AddDORVEREN(new OverridingModule(), new Serialization.Standard.IoC.IoCModule()).BuildServiceProvider();
            IServiceProvider last = new Microsoft.Extensions.DependencyInjection.ServiceCollection()
                .AddDORVEREN(new Serialization.Standard.IoC.IoCModule(), new OverridingModule()).BuildServiceProvider();

            Assert.IsType<Serialization.Standard.Convert>(first.GetRequiredService<IConvert>());
            Assert.IsType<UpperConvert>(last.GetRequiredService<IConvert>());
            // Both registrations stay in the collection: resolving one service takes the last,
            // while GetServices yields both, so two non-null instances are expected.
            Assert.Equal(2, last.GetServices<IConvert>().Count(x => x != null));
        }

        [Fact]
        public void Convert_writes_camel_case_and_reads_dates_as_utc()
        {
            IConvert convert = new Serialization.Standard.Convert();

            var json = convert.SerializeObject(new Sample { AssetName = "BTC", Date = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc) });
            // The +02:00 offset puts 05:04:05 at 03:04:05 UTC, which is the time the assertions
            // expect after reading.
            var back = convert.DeserializeObject<Sample>("{\"assetName\":\"EUR\",\"date\":\"2026-01-02T05:04:05+02:00\"}");

            Assert.Equal("{\"assetName\":\"BTC\",\"date\":\"2026-01-02T03:04:05Z\"}", json);
            Assert.Equal("EUR", back.AssetName);
            Assert.Equal(DateTimeKind.Utc, back.Date.Kind);
            // DateTime equality compares ticks and ignores Kind, which is why Kind is asserted
            // separately.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), back.Date);
        }

        [Fact]
        public void CleanScriptTags_removes_script_blocks_whatever_the_case_of_their_tags()
        {
            // A paired block with differently cased tags and a self-closing tag are both expected
            // to vanish, and the spaces around them are kept.
            Assert.Equal("a b c", "a <SCRIPT>alert(1)</Script>b <script src=\"x\"/>c".CleanScriptTags());
        }
    }
}
