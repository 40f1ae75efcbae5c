/*
 * Forwards a candle filter to the REST client and returns the response's Data, with no caching and
 * no check of the response type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class CandleStickService : ICandleStickService
    {
        private readonly ICandleStickRest iCandleStickRest;

		public CandleStickService(ICandleStickRest iCandleStickRest)
		{
			this.iCandleStickRest = Guard.ArgumentNotNullAndReturn(iCandleStickRest, nameof(iCandleStickRest));
        }

        public async Task<IEnumerable<Candle>> GetByFilterAsync(CandleStickFilterDto filter)
        {
            var bars = await iCandleStickRest.Get(filter);
            // Whatever Data holds is returned unchanged, whatever kind of response it came from.
            return bars.Data;
        }
    }
}
