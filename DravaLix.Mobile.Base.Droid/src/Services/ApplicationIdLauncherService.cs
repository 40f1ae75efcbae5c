/*
 * Opens an installed app by package name. It returns true only when a launch intent exists and
 * resolves to at least one activity; otherwise nothing starts and it returns false.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using DravaLix.Mobile.Framework.Services.Contracts;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class ApplicationIdLauncherService : IApplicationIdLauncherService
    {
        public Task<bool> OpenAsync(string packageName)
        {
            Intent intent = Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
            bool started = intent != null && Application.Context.PackageManager.QueryIntentActivities(intent, 0).Count > 0;
            if (started)
            {
                // NewTask is required because the start comes from the application context, not an
                // activity.
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            return Task.FromResult(started);
        }
    }
}
