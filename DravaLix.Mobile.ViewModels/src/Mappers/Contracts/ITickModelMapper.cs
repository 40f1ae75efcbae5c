/*
 * Maps a sequence of Asset entities to a sequence of TickModel items.
 */
using System.Collections.Generic;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ITickModelMapper
    {
        IEnumerable<TickModel> Convert(IEnumerable<Asset> source);
    }
}
