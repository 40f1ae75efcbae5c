/*
 * Candle REST client: Get takes a CandleStickFilterDto and returns the matching candles wrapped in
 * SdkRestResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface ICandleStickRest
    {
        Task<SdkRestResponse<IEnumerable<Candle>>> Get(CandleStickFilterDto filterDto);
    }
}
