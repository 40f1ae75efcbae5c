/*
 * Supplies fixed app-specific values through the IAppManager contract: the launcher icon resource
 * id, the main activity type, the notification channel id and the notification id.
 */
namespace DravaLix.Mobile.Cryptos.Droid.Services.Implementations
{
    using System;

    public class AppManager : DravaLix.Mobile.Base.Droid.Services.Contracts.IAppManager
    {
        #region Public properties

        public int LauncherIconResource => 2131492866;
        public Type MainActivityType => typeof(MainActivity);
        public string ChannelId => @"my_notification_channel_cryptos";
        public int NotificationId => 101;

        #endregion
    }
}
