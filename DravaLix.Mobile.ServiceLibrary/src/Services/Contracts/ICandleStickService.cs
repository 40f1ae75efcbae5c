/*
 * Candle service contract returning the candles for a CandleStickFilterDto, without the
 * SdkRestResponse wrapper of ICandleStickRest.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface ICandleStickService
    {
        Task<IEnumerable<Candle>> GetByFilterAsync(CandleStickFilterDto filter);
    }
}
