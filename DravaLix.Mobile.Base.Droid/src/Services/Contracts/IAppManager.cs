/*
 * App-specific values the base activity needs, such as the notification channel ID it registers.
 */
using System;

namespace DravaLix.Mobile.Base.Droid.Services.Contracts
{
    public interface IAppManager
    {
        int LauncherIconResource { get; }

        Type MainActivityType { get; }

        string ChannelId { get; }

        int NotificationId { get; }
    }
}
