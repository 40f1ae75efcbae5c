/*
 * Splits a plain-text candle response into lines and each line into semicolon fields, parses the
 * fields into Candle objects and collects them into a list; a null source gives null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    /// <summary>
    /// Reads one candle a line, oldest first: "dateTimeUtc;open;high;low;close;volume", the date in
    /// ISO 8601 and the numbers in invariant culture. Blank lines are skipped.
    /// </summary>
    public class CandleStickResponseMapper : ICandleStickResponseMapper
    {
        public IEnumerable<Candle> Convert(string source)
        {
            if (source == null)
            {
                return null;
            }

            // Splitting on both '\r' and '\n' with empty entries removed lets "\r\n" endings
            // through without blank lines; a line with fewer than six fields or a value that
            // cannot be parsed throws, and ToList makes that happen inside Convert rather than
            // later.
            return source.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(';'))
                .Select(fields => new Candle
                {
                    DateTime = DateTime.Parse(fields[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
                    Open = double.Parse(fields[1], CultureInfo.InvariantCulture),
                    High = double.Parse(fields[2], CultureInfo.InvariantCulture),
                    Low = double.Parse(fields[3], CultureInfo.InvariantCulture),
                    Close = double.Parse(fields[4], CultureInfo.InvariantCulture),
                    Volume = double.Parse(fields[5], CultureInfo.InvariantCulture)
                })
                .ToList();
        }
    }
}
