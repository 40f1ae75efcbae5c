/*
 * Contract for background work that starts either synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.Presentation.Background.Contracts
{
    public interface IBackgroundTask
    {
        void Start();

        Task StartAsync();
    }
}
