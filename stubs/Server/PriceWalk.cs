// Part of the stand-in market-data server: the seeded price walk behind its candles and ticks.
namespace DravaLix.StandIn.Server;

/// <summary>Candle periods, named as the app's CandlePeriodType.</summary>
public enum Period { INTRADAY_1, INTRADAY_5, INTRADAY_15, INTRADAY_30, INTRADAY_60, INTRADAY_240, DAILY, WEEKLY }

public record Candle(DateTime Start, double Open, double High, double Low, double Close, double Volume);

/// <summary>
/// A seeded price walk: each asset's price at any moment is computed from its symbol and the time,
/// so candles and live ticks tell the same story. Slow and fast waves plus per-minute noise.
/// </summary>
public static class PriceWalk
{
    public static double At(string symbol, double basePrice, DateTime utc)
    {
        var seed = Seed(symbol);
        var minutes = (utc - DateTime.UnixEpoch).TotalMinutes;
        var minute = Math.Floor(minutes);
        var noise = Noise(seed, minute) + (Noise(seed, minute + 1) - Noise(seed, minute)) * (minutes - minute);
        var wave = 0.03 * Math.Sin(minutes / (1440 * 9.3) * 2 * Math.PI + seed % 7)
            + 0.01 * Math.Sin(minutes / (60 * 7.7) * 2 * Math.PI + seed % 5)
            + 0.002 * noise;
        return basePrice * (1 + wave);
    }

    /// <summary>The start of the period a moment falls in: blocks of minutes, days, or weeks from Monday.</summary>
    public static DateTime PeriodStart(Period period, DateTime utc) => period switch
    {
        Period.DAILY => utc.Date,
        Period.WEEKLY => utc.Date.AddDays(-(((int)utc.DayOfWeek + 6) % 7)),
        _ => new DateTime(utc.Ticks - utc.Ticks % TimeSpan.FromMinutes(Minutes(period)).Ticks, DateTimeKind.Utc)
    };

    /// <summary>Up to take candles, oldest first, the last one still open at now.</summary>
    public static IEnumerable<Candle> Candles(string symbol, double basePrice, Period period, int take, DateTime from, DateTime now)
    {
        var starts = new List<DateTime>();
        for (var start = PeriodStart(period, now); starts.Count < take && start >= PeriodStart(period, from); start = PeriodStart(period, start.AddTicks(-1)))
            starts.Insert(0, start);
        foreach (var start in starts)
        {
            var end = period == Period.WEEKLY ? start.AddDays(7) : period == Period.DAILY ? start.AddDays(1) : start.AddMinutes(Minutes(period));
            var last = end > now ? now : end.AddSeconds(-1);
            var samples = Enumerable.Range(0, 31).Select(i => At(symbol, basePrice, start + (last - start) * i / 30)).ToList();
            yield return new Candle(start, samples[0], samples.Max(), samples.Min(), samples[^1], Math.Round(1000 + 500 * Noise(Seed(symbol), start.Ticks / TimeSpan.TicksPerMinute)));
        }
    }

    private static int Minutes(Period period) => period switch
    {
        Period.INTRADAY_5 => 5, Period.INTRADAY_15 => 15, Period.INTRADAY_30 => 30,
        Period.INTRADAY_60 => 60, Period.INTRADAY_240 => 240, Period.DAILY => 1440, Period.WEEKLY => 10080, _ => 1
    };

    private static int Seed(string symbol) => symbol.Aggregate(17, (h, c) => unchecked(h * 31 + c)) & int.MaxValue;

    /// <summary>A value in [-1, 1] fixed by the seed and the minute.</summary>
    private static double Noise(int seed, double minute)
    {
        var x = unchecked((ulong)seed * 0x9E3779B97F4A7C15UL ^ (ulong)(long)minute * 0xBF58476D1CE4E5B9UL);
        x ^= x >> 31; x *= 0x94D049BB133111EBUL; x ^= x >> 29;
        return (x % 2000001) / 1000000.0 - 1;
    }
}
