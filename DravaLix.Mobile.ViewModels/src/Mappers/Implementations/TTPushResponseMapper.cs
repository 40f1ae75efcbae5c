/*
 * Turns a pushed price update into a Tick, parsing its text fields with the invariant culture. It
 * returns null if the source, its data, the last price or the timestamp can't be read. Open, high,
 * low and change values become nullable doubles instead of causing a rejection.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models.Response;
using System;
using System.Globalization;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
	public class TTPushResponseMapper : ITTPushResponseMapper
	{
		public Tick Convert(TTPushResponse source)
		{
			// NumberStyles.Any with the invariant culture accepts "," as a thousands separator and
			// "." as the decimal point, so "1,234.5" parses as 1234.5. The timestamp must match
			// day.month.year and 24-hour time with seconds exactly, or the whole update is
			// dropped.
			if(source == null || source.Data == null || 
                double.TryParse(source.Data.Last, NumberStyles.Any, CultureInfo.InvariantCulture, out double last) == false ||
               DateTime.TryParseExact(source.Data.DateTime, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lastUpdateTime) == false)
            {
                return null;
            }

			return new Tick
			{
				ProviderAssetCode = GetProviderAssetCode(source.Data.SymbolId),
				Last = last,
				Open = source.Data.Open.ToDoubleOrReturnNull(),
				High = source.Data.High.ToDoubleOrReturnNull(),
				Low = source.Data.Low.ToDoubleOrReturnNull(),
				Change = source.Data.Change.ToDoubleOrReturnNull(),
				ChangePercent = source.Data.ChangePercent.ToDoubleOrReturnNull(),
				DateTime = lastUpdateTime
			};
		}

		private string GetProviderAssetCode(int symbolId)
		{
			// Turns the numeric symbol id into a provider code by adding a prefix; for example, 17
			// becomes "tts-17".
			return "tts-" + symbolId;
		}
	}
}
