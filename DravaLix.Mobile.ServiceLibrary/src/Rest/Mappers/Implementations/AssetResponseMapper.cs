/*
 * Copies an AssetResponse into a domain Asset field by field, without converting any value; a null
 * response maps to null.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class AssetResponseMapper : IAssetResponseMapper
    {
        public Asset Convert(AssetResponse source)
        {
            if (source == null)
            {
                return null;
            }

            return new Asset
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                TypeDescription = source.TypeDescription,
                Order = source.Order,
                DecimalPlaces = source.DecimalPlaces,
                ProviderAssetCode = source.ProviderAssetCode
            };
        }
    }
}
