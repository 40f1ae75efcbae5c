/*
 * Maps a push-token response to the domain PushToken by copying the token and its lifetime, which
 * the response counts in seconds; null gives null.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class PushTokenResponseMapper : IPushTokenResponseMapper
    {
        public PushToken Convert(PushTokenResponse source)
        {
            if (source == null)
            {
                return null;
            }

            return new PushToken
            {
                Token = source.Token,
                ExpiresIn = source.ExpiresIn
            };
        }
    }
}
