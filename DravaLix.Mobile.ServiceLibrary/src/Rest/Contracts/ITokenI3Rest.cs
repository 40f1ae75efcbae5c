/*
 * Returns a TokenI3 directly, without the SdkRestResponse wrapper the other clients use.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface ITokenI3Rest
    {
        Task<TokenI3> GetTokenAsync();
    }
}
