/*
 * Turns a CandleStickFilterDto into a string rather than into a request model.
 */
using System;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface ICandleStickFilterMapper
    {
        string Convert(CandleStickFilterDto source);
    }
}
