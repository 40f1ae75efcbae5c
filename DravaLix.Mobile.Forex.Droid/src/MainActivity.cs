/*
 * Android launcher activity that starts the shared Forex app: its overrides initialize
 * Xamarin.Forms, build the app from the container returned by the IoC registration, and pick the
 * tab bar and toolbar layouts.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using DravaLix.Mobile.Base.Android;
using DravaLix.Mobile.Forex.Droid.IoC;
using MobileApp = DravaLix.Mobile.App;

namespace DravaLix.Mobile.Forex.Droid
{
    /// <summary>
    /// Listing size and orientation changes keeps the activity from being recreated when they
    /// occur.
    /// </summary>
    [Activity(MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : BaseActivity
    {
        protected override void CreateApplication(Bundle savedInstanceState)
        {
            // Forms must be initialized before the application object is created.
            InitializePackages(savedInstanceState);
            
            LoadApplication(new MobileApp(IoCModuleRegistration.Register()));
        }

        private void InitializePackages(Bundle savedInstanceState)
        {
            // Xamarin.Forms requires flags to be set before Forms.Init.
            Xamarin.Forms.Forms.SetFlags("FastRenderers_Experimental", "CollectionView_Experimental");

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
        }

        protected override void SetLayouts()
        {
            // Static settings that supply the layouts for the tab bar and toolbar.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;
        }
    }
}
