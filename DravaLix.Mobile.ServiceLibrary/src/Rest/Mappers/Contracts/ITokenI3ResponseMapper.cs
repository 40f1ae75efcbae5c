/*
 * Maps a TokenI3Response REST model to a TokenI3 domain entity.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface ITokenI3ResponseMapper
    {
        TokenI3 Convert(TokenI3Response source);
    }
}
