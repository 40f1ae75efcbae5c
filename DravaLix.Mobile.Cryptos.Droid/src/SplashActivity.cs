/*
 * Shows the splash theme at launch and starts MainActivity as soon as the activity resumes.
 * NoHistory removes the splash from the back stack once the user leaves it.
 */
namespace DravaLix.Mobile.Cryptos.Droid
{
    using Android.App;
    using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;
    using Application = Android.App.Application;
    using Bundle = Android.OS.Bundle;
    using Context = Android.Content.Context;
    using Intent = Android.Content.Intent;

    [Activity(Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnResume()
        {
            base.OnResume();

            // This runs on every resume, but NoHistory keeps the user from navigating back to the
            // splash after MainActivity opens.
            StartActivity(new Intent(Application.Context, typeof(MainActivity)));
        }

        // Prevent the back button from canceling the startup process
        public override void OnBackPressed() { }
    }
}
