/*
 * Builds an AssetFilteredModel from an Asset, given the ids of the assets currently selected.
 */
using System.Collections.Generic;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface IAssetFilterMapper
    {
        AssetFilteredModel Convert(Asset source, IEnumerable<string> selectedAssetIds);
    }
}
