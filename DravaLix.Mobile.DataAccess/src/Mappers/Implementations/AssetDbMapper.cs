/*
 * Copies the seven asset fields one-to-one between the domain Asset and the stored AssetDb, in
 * both directions. A null source gives a null result, so callers can pass a FirstOrDefault result
 * straight through.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities;
using System;
using System.Linq;

namespace DravaLix.Mobile.DataAccess.Mappers.Implementations
{
    public class AssetDbMapper : IAssetDbMapper
    {
        /// <summary>
        /// A field added to either type must be copied in both Convert methods, or it is lost on a
        /// save-and-read round trip.
        /// </summary>
        public AssetDb Convert(Asset source)
        {
            if (source == null)
                return null;

            return new AssetDb
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                TypeDescription = source.TypeDescription,
                DecimalPlaces = source.DecimalPlaces,
                Order = source.Order,
                ProviderAssetCode = source.ProviderAssetCode
            };
        }

        public Asset Convert(AssetDb source)
        {
            if (source == null)
                return null;

            return new Asset
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                TypeDescription = source.TypeDescription,
                DecimalPlaces = source.DecimalPlaces,
                Order = source.Order,
                ProviderAssetCode = source.ProviderAssetCode
            };
        }
    }
}
