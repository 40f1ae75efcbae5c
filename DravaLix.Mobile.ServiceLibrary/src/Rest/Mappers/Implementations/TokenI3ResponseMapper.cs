/*
 * Copies an access token response into the domain TokenI3: the token, its type and its expiry as a
 * DateTime rather than a lifetime. A null response gives null.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class TokenI3ResponseMapper : ITokenI3ResponseMapper
    {
        public TokenI3 Convert(TokenI3Response source)
        {
            if (source == null)
            {
                return null;
            }

            return new TokenI3
            {
                AccessToken = source.AccessToken,
                TokenType = source.TokenType,
                ExpirationDate = source.ExpirationDate
            };
        }
    }
}
