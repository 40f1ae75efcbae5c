/*
 * Maps one AssetResponse REST model to an Asset domain entity.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface IAssetResponseMapper
    {
        Asset Convert(AssetResponse source);
    }
}
