// Stand-in for Android.App.Application: the running app's context, set by the host.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; set; }
    }
}
