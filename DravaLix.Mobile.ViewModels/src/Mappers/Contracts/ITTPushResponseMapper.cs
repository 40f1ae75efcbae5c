/*
 * Converts a TTPushResponse received from a push into a domain Tick.
 */
using System;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Models.Response;
namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ITTPushResponseMapper
    {
        Tick Convert(TTPushResponse source);
    }
}
