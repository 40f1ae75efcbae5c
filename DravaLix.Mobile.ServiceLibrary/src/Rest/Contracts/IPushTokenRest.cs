/*
 * Push token REST client whose single call returns a PushToken wrapped in SdkRestResponse.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface IPushTokenRest
    {
        Task<SdkRestResponse<PushToken>> GetToken();
    }
}
