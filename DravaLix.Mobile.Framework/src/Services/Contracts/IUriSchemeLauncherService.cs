/*
 * Checks whether a uri can be opened, and opens it. Each call takes either a string or a Uri.
 */
using System;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IUriSchemeLauncherService
    {
        Task<bool> CanOpenAsync(string uri);

        Task OpenAsync(string uri);

        Task<bool> CanOpenAsync(Uri uri);

        Task OpenAsync(Uri uri);
    }
}
