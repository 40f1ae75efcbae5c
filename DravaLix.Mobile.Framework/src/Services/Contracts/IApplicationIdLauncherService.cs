/*
 * Opens an app by package name; the task's bool is the outcome.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IApplicationIdLauncherService
    {
        Task<bool> OpenAsync(string packageName);
    }
}
