/*
 * Supplies the Forex app's own values to the base Android layer: its launcher icon id, main
 * activity type, notification channel id and notification id.
 */
namespace DravaLix.Mobile.Forex.Droid.Services.Implementations
{
    using System;

    public class AppManager : DravaLix.Mobile.Base.Droid.Services.Contracts.IAppManager
    {
        #region Public properties

        public int LauncherIconResource => Resource.Mipmap.icon;

        public Type MainActivityType => typeof(MainActivity);

        public string ChannelId => @"my_notification_channel_forex";

        public int NotificationId => 101;

        #endregion
    }
}
