/*
 * Tests the static ServiceLocator and CalendarFilterComparer. The locator test registers modules
 * in order and expects the last IConvert registration to be resolved while all registrations stay
 * enumerable. It also expects unknown types to resolve to null and ILogger warnings to reach
 * TestModule's recording device logger. The comparer test checks equality by volatility and by the
 * set of countries regardless of order, and covers empty and null filters.
 */
using System.Collections.Generic;
using System.Linq;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.Framework.Comparers;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Tests.Helpers;
using DravaLix.Serialization.Abstractions.Standard;
using Xunit;

namespace DravaLix.Mobile.Tests.Framework
{
    public class FrameworkTests
    {
        private class OtherConvert : Serialization.Standard.Convert { }

        private class OtherConvertModule : IModule
        {
            public void Register(IServiceCollection services) => services.AddSingleton<IConvert, OtherConvert>();
        }

        [Fact]
        public void ServiceLocator_resolves_the_later_module_all_registrations_and_null_for_unknown_types()
        {
            // ServiceLocator is static, so this registration is shared with any other test that
            // resolves from it in the same run.
            ServiceLocator.Register(new Serialization.Standard.IoC.IoCModule(), new Mobile.Framework.IoC.IoCModule(), new TestModule(), new OtherConvertModule());

            Assert.IsType<OtherConvert>(ServiceLocator.Resolve<IConvert>());
            // There are two IConvert registrations, one from the serialization module and one from
            // OtherConvertModule.
            Assert.Equal(2, ServiceLocator.Resolve<IEnumerable<IConvert>>().Count());
            Assert.Null(ServiceLocator.Resolve(typeof(FrameworkTests)));

            ServiceLocator.Resolve<ILogger>().LogWarning("to the device");
            // Lines is a static list that can hold entries from other tests, so Contains is used;
            // the "Warn" prefix shows LogWarning is expected to reach LogWarn.
            Assert.Contains("Warn: to the device", TestModule.RecordingDeviceLogger.Lines);
        }

        [Fact]
        public void CalendarFilterComparer_compares_volatility_and_the_set_of_countries()
        {
            var comparer = new CalendarFilterComparer();
            var saved = new CalendarFilter { Volatility = 2, Countries = new[] { "US", "DE" } };

            Assert.True(comparer.Equals(saved, new CalendarFilter { Volatility = 2, Countries = new List<string> { "DE", "US" } }));
            Assert.False(comparer.Equals(saved, new CalendarFilter { Volatility = 3, Countries = new[] { "US", "DE" } }));
            Assert.False(comparer.Equals(saved, new CalendarFilter { Volatility = 2, Countries = new[] { "US" } }));
            // A filter with no countries set is expected to equal one with an empty country array.
            Assert.True(comparer.Equals(new CalendarFilter(), new CalendarFilter { Countries = new string[0] }));
            Assert.False(comparer.Equals(saved, null));
            Assert.True(comparer.Equals(null, null));
        }
    }
}
