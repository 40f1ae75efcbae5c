/*
 * Parses a raw string response into a sequence of Candle entities.
 */
using System.Collections.Generic;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface ICandleStickResponseMapper
    {
        IEnumerable<Candle> Convert(string source);
    }
}
