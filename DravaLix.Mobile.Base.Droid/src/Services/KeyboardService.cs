using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class KeyboardService : IKeyboardService
    {
        /// <summary>
        /// Hides the keyboard of the current activity, which must be set; does nothing when the
        /// input method manager is not available.
        /// </summary>
        public void HideKeyboard()
        {
            var ctx = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
            var manager = ctx.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if(manager != null && ctx is Activity)
            {
                var activity = ctx as Activity;
                // The token is null when no view has focus.
                var token = activity.CurrentFocus?.WindowToken;
                manager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                activity.Window.DecorView.ClearFocus();
            }
        }
    }
}
