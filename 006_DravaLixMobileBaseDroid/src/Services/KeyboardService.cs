using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class KeyboardService : IKeyboardService
    {
        /// <summary>
        /// Does nothing unless the application context is an Activity and the input method manager
        /// is available.
        /// </summary>
        public void HideKeyboard()
        {
            var ctx = Application.Context;
            var manager = ctx.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if(manager != null && ctx is Activity)
            {
                var activity = ctx as Activity;
                // The token is null when no view has focus.
                var token = ((Activity)ctx).CurrentFocus?.WindowToken;
                manager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);
                activity.Window.DecorView.ClearFocus();
            }
        }
    }
}
