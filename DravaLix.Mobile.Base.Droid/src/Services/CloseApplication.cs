/*
 * Finishes the current activity and the activities below it in its task that share its affinity.
 */
using DravaLix.Mobile.Framework.Services.Contracts;
using Plugin.CurrentActivity;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class CloseApplication : ICloseApplication
    {
        public void Close()
        {
            CrossCurrentActivity.Current.Activity.FinishAffinity();
        }
    }
}
