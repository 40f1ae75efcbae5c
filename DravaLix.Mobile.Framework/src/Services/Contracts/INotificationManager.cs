/*
 * Subscribes to or unsubscribes from a Firebase topic by channel, giving a bool asynchronously.
 */
using System.Threading.Tasks;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface INotificationManager
    {
        Task<bool> SubscribeTopicFirebase(string channel);

        Task<bool> UnsubscribeTopicFirebase(string channel);
    }
}
