/*
 * Service-level access to the push token, unwrapped from SdkRestResponse.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IPushTokenService
    {
        Task<PushToken> GetTokenAsync();
    }
}
