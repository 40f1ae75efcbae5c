/*
 * Turns a CandlePeriodType value into its string form.
 */
using System;
using DravaLix.Mobile.Domain.Entities;
namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ICandlePeriodTypeMapper
    {
        string Convert(CandlePeriodType source);
    }
}
