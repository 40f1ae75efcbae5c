/*
 * Carries no data; its type alone makes the push task's queue call Disconnect.
 */
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Events;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Events
{
   public class TTPushBackgroundEventUnsubscribe : ITTPushBackgroundEvent
    {
    }
}
