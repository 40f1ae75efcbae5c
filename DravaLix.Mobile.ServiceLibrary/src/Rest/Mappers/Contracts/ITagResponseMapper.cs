/*
 * Maps a TagResponse REST model to a Tag domain entity.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface ITagResponseMapper
    {
        Tag Convert(TagResponse source);
    }
}
