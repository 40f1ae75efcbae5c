using System.Collections.Generic;
using System.Linq;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.Framework.Comparers
{
    /// <summary>
    /// Two filters are equal when they have the same volatility and the same set of countries,
    /// whatever the order; null countries count as none.
    /// </summary>
    public class CalendarFilterComparer : IEqualityComparer<CalendarFilter>
    {
        public bool Equals(CalendarFilter x, CalendarFilter y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return x.Volatility == y.Volatility
                && new HashSet<string>(x.Countries ?? Enumerable.Empty<string>()).SetEquals(y.Countries ?? Enumerable.Empty<string>());
        }

        public int GetHashCode(CalendarFilter obj)
        {
            return obj?.Volatility ?? 0;
        }
    }
}
