// Stand-in for Mono.Android's Android.Content (+ .Res, .PM): contexts, intents, assets and
// resources. The host sets the app's package name and its Assets folder on the application context.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views.InputMethods;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 268435456,
        ClearTop = 67108864
    }

    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type) => Component = type;

        public Type Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>The extras put on the intent, by name.</summary>
        public IDictionary<string, object> Extras { get; } = new SortedDictionary<string, object>();

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";

        private static readonly NotificationManager notificationManager = new NotificationManager();
        private static readonly InputMethodManager inputMethodManager = new InputMethodManager();

        public virtual string PackageName { get; set; }

        public virtual AssetManager Assets { get; set; }

        public Resources Resources { get; } = new Resources();

        public PackageManager PackageManager { get; } = new PackageManager();

        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? notificationManager : name == InputMethodService ? (Java.Lang.Object)inputMethodManager : null;

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();

        /// <summary>Creates the activity the intent names and takes it through create, start and resume on the main thread.</summary>
        public virtual void StartActivity(Intent intent)
        {
            Activity.Post(() =>
            {
                // Flags on the intent such as NewTask or ClearTop are ignored, so no activity
                // above an existing one is finished, and the saved-state bundle passed to create
                // is always null.
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                activity.Application = Application.Context as Application;
                Console.WriteLine($"[Activity] {intent.Component.Name} started");
                var instrumentation = new Instrumentation();
                instrumentation.CallActivityOnCreate(activity, null);
                instrumentation.CallActivityOnStart(activity);
                instrumentation.CallActivityOnResume(activity);
            });
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's bundled assets, read from a folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        private readonly string folder;

        public AssetManager(string folder) => this.folder = folder;

        /// <summary>
        /// A missing file throws System.IO.FileNotFoundException here rather than the Java.IO
        /// exception Mono.Android raises.
        /// </summary>
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(folder, fileName));
    }

    public class Resources : Java.Lang.Object
    {
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();
    }

    public class TypedArray : Java.Lang.Object
    {
        /// <summary>
        /// Always gives defValue, because no theme is read; Android returns the colour the theme
        /// sets for the attribute.
        /// </summary>
        public int GetColor(int index, int defValue) => defValue;

        public void Recycle()
        {
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }

        public int[] Colors { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    /// <summary>Only this app is installed, so no other package can be launched.</summary>
    public class PackageManager : Java.Lang.Object
    {
        public Intent GetLaunchIntentForPackage(string packageName) => null;

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
    }
}
