/*
 * Background task control: a synchronous Initialize and an awaitable StartAsync.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IBackgroundTaskManager
    {
        void Initialize();

        Task StartAsync();
    }
}
