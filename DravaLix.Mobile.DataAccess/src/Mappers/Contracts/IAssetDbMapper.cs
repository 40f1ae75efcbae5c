/*
 * Contract for converting between the domain Asset and its stored AssetDb row.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.DataAccess.Mappers.Contracts
{
    public interface IAssetDbMapper
    {
        AssetDb Convert(Asset source);
        Asset Convert(AssetDb source);
    }
}
