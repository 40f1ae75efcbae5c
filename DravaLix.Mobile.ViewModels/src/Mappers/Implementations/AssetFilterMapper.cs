/*
 * Builds a list-row model from an asset, copying its Id, Name and Order and marking it selected
 * when its Id appears among the given selected Ids.
 */
using System.Collections.Generic;
using System.Linq;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
    public class AssetFilterMapper : IAssetFilterMapper
    {
        public AssetFilteredModel Convert(Asset source, IEnumerable<string> selectedAssetIds)
        {
            if (source is null) return null;

            // A null Id collection counts as no selection, so every asset maps as unselected.
            var isSelected = selectedAssetIds != null && selectedAssetIds.Contains(source.Id);

            return new AssetFilteredModel
            {
                Id = source.Id,
                Name = source.Name,
                Order = source.Order,
                IsSelected = isSelected
            };
        }
    }
}
