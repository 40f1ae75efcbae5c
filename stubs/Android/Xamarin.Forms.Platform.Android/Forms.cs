// Stand-in for Xamarin.Forms.Platform.Android's Forms class: a headless Xamarin.Forms platform.
// Main-thread calls go to the SynchronizationContext of the thread that called Init; the
// [ExportRenderer] registrations are read; nothing is drawn.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        public static void Init(Context activity, Bundle bundle)
        {
            // Main-thread work goes to the SynchronizationContext of the thread that calls Init,
            // and runs at once on the calling thread when that context is null; Xamarin.Forms on
            // Android posts it to the activity's main looper instead.
            Device.PlatformServices = new HeadlessPlatformServices(SynchronizationContext.Current);
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HeadlessResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            Platform.Android.Platform.Context = activity;
            IsInitialized = true;
        }

        private class HeadlessDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        private class HeadlessResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class HeadlessTicker : Ticker
        {
            private readonly SynchronizationContext uiContext;
            private Timer timer;

            public HeadlessTicker(SynchronizationContext uiContext) => this.uiContext = uiContext;

            protected override void EnableTimer() =>
                timer = new Timer(_ => Post(uiContext, () => SendSignals()), null, 16, 16);

            protected override void DisableTimer() => timer?.Dispose();
        }

        private static void Post(SynchronizationContext context, Action action)
        {
            if (context == null)
                action();
            else
                context.Post(_ => action(), null);
        }

        private class HeadlessPlatformServices : IPlatformServices
        {
            private static readonly HttpClient http = new HttpClient();
            private readonly SynchronizationContext uiContext;

            public HeadlessPlatformServices(SynchronizationContext uiContext) => this.uiContext = uiContext;

            public bool IsInvokeRequired => uiContext != null && SynchronizationContext.Current != uiContext;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => Post(uiContext, action);

            public Ticker CreateTicker() => new HeadlessTicker(uiContext);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", string.Empty).ToLowerInvariant();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: case NamedSize.Caption: return 12;
                    case NamedSize.Medium: case NamedSize.Subtitle: return 16;
                    case NamedSize.Large: case NamedSize.Header: return 20;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
                await (await http.GetAsync(uri, cancellationToken)).Content.ReadAsStreamAsync();

            /// <summary>
            /// Throws here, where Xamarin.Forms on Android returns the app's isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("No isolated storage on the headless platform.");

            /// <summary>
            /// Only prints here, where Xamarin.Forms on Android starts an activity to open the
            /// address.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine($"[Device] open {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Post(uiContext, () => { if (!callback()) timer.Dispose(); }), null, interval, interval);
            }

            public void QuitApplication() => Console.WriteLine("[Device] quit application");

            /// <summary>
            /// Always gives a zero size, where Xamarin.Forms measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }
    }
}
