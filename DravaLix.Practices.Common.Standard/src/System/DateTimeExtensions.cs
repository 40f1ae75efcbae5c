/*
 * Extension helpers on DateTime for round-trip text formatting, turning a millisecond count from
 * the Unix epoch into a date, and a range test whose inclusive ends are picked by the Include
 * enum.
 */
namespace System
{
    public static class DateTimeExtensions
    {
        public static string ToISO8601(this DateTime source)
        {
            return source.ToString("o");
        }

        public static DateTime UnixTimeStampToDateTime(this double unixTimeStamp)
        {
            // The value is read as milliseconds, not seconds: 1500 gives one and a half seconds
            // past the epoch start, and the result's Kind is Unspecified.
            return new DateTime(1970, 1, 1).AddMilliseconds(unixTimeStamp);
        }

        public static bool Between(this DateTime date, DateTime fromDate, DateTime toDate, Include include = Include.Both)
        {
            var b = false;

            // An Include value outside the three named ones leaves b false. With From, a date
            // equal to toDate is false; with To, a date equal to fromDate is false.
            switch (include)
            {
                case Include.Both:
                    b = date >= fromDate && date <= toDate;
                    break;
                case Include.From:
                    b = date >= fromDate && date < toDate;
                    break;
                case Include.To:
                    b = date > fromDate && date <= toDate;
                    break;
            }

            return b;
        }
    }

    public enum Include
    {
        Both,
        From,
        To
    }
}
