/*
 * Runs the Xamarin.Forms app as a portrait-locked Android activity: CreateApplication enables
 * Forms features, initializes Forms, then loads App with the container returned by the IoC
 * registration, while SetLayouts sets the tab and toolbar layouts.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace DravaLix.Mobile.Cryptos.Droid
{
    /// <summary>
    /// Listing size and orientation changes keeps Android from recreating the activity on those
    /// changes.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : DravaLix.Mobile.Base.Android.BaseActivity
    {
        protected override void CreateApplication(Bundle savedInstanceState)
        {
            InitializePackages(savedInstanceState);
            // Forms.Init has to run before this line.
            LoadApplication(new App(IoC.IoCModuleRegistration.Register()));
        }

        void InitializePackages(Bundle savedInstanceState)
        {
            // Xamarin.Forms needs these flags set before Forms.Init.
            global::Xamarin.Forms.Forms.SetFlags("FastRenderers_Experimental", "CollectionView_Experimental");
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
        }

        protected override void SetLayouts()
        {
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.layout_Tabs;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.toolbar;
        }
    }
}
