/*
 * Two overloads: a PostResponse becomes a PostExtended, while an AlgoliaPostResponse becomes a
 * PostSimple.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface IPostResponseMapper
    {
        PostExtended Convert(PostResponse source);

        PostSimple Convert(AlgoliaPostResponse source);
    }
}
