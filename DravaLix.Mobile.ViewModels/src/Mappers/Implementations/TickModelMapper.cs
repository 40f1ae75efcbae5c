/*
 * Builds one TickModel for each Asset, copying only the id, name, decimal places and provider
 * code; price fields are left unset. When IsNullOrEmpty is true for the input, it returns null
 * instead of an empty list.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using DravaLix.Mobile.ViewModels.Models;
using System.Collections.Generic;
using System.Linq;

namespace DravaLix.Mobile.ViewModels.Mappers.Implementations
{
	public class TickModelMapper : ITickModelMapper
	{
		public IEnumerable<TickModel> Convert(IEnumerable<Asset> source)
		{
			if (source.IsNullOrEmpty())
			{
				return null;
			}

			List<TickModel> tickModelList = new List<TickModel>();


			// Input order is kept, so the models appear in the same sequence as the assets.
			foreach (Asset asset in source)
			{
				var tickModel = new TickModel
				{
					AssetId = asset.Id,
                    AssetName = asset.Name,
					DecimalPlaces = asset.DecimalPlaces,
					ProviderAssetCode = asset.ProviderAssetCode
				};

				tickModelList.Add(tickModel);
			}

			return tickModelList;
		}
	}
}
