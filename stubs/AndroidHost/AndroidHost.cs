// Stand-in for the Android system's part in starting an app, and no more: it reads a head's
// Properties/AndroidManifest.xml (package, launcher activity) and its Assets folder, gives the app
// its own data folder, runs a main-thread loop and starts the launcher activity, which the
// activity stand-ins take through create, start and resume. It runs until stopped or until the
// app finishes its last activity. Program reads a person's commands from standard input, one a
// line, and runs each on the main thread (the screen's commands, and `push` for cloud messaging).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Firebase.Messaging;
using Xamarin.Forms.Platform.Android;

namespace DravaLix.StandIn.AndroidHost
{
    /// <summary>The main thread's message loop.</summary>
    public sealed class Looper : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            if (!queue.IsAddingCompleted)
                queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state) => InvokeAsync(() => d(state)).Wait();

        public void Quit() => queue.CompleteAdding();

        /// <summary>Runs posted work on the calling thread until Quit.</summary>
        public void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception exception)
                {
                    Console.WriteLine($"[Looper] {exception}");
                }
            }
        }

        public Task<T> InvokeAsync<T>(Func<T> function)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(_ =>
            {
                try { result.SetResult(function()); }
                catch (Exception exception) { result.SetException(exception); }
            }, null);
            return result.Task;
        }

        public Task InvokeAsync(Action action) => InvokeAsync(() => { action(); return true; });
    }

    public class AppHost : IActivityLifecycleCallbacks
    {
        private int running;

        public AppHost(string headFolder, string dataFolder)
        {
            var manifest = XDocument.Load(Path.Combine(headFolder, "Properties", "AndroidManifest.xml"));
            XNamespace android = "http://schemas.android.com/apk/res/android";
            PackageName = (string)manifest.Root.Attribute("package");
            var launcher = manifest.Descendants("activity").First(a => a.Descendants("category").Any(c => (string)c.Attribute(android + "name") == "android.intent.category.LAUNCHER"));
            var activityName = (string)launcher.Attribute(android + "name");
            var head = System.Reflection.Assembly.Load(Path.GetFileNameWithoutExtension(Directory.GetFiles(headFolder, "*.csproj").Single()));
            LauncherActivity = head.GetTypes().First(t => string.Equals(t.FullName, activityName, StringComparison.OrdinalIgnoreCase));
            AssetsFolder = Path.Combine(headFolder, "Assets");
            DataFolder = Path.Combine(dataFolder, PackageName);
        }

        public string PackageName { get; }

        public Type LauncherActivity { get; }

        /// <summary>The head's Assets folder, unless another is given.</summary>
        public string AssetsFolder { get; set; }

        public string DataFolder { get; }

        public Looper Looper { get; } = new Looper();

        /// <summary>Raised on the main thread when the app has finished its last activity.</summary>
        public event Action Finished;

        /// <summary>Sets up the app's context and data folder, then starts the launcher activity on the looper.</summary>
        public void Launch()
        {
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            var application = new Android.App.Application { PackageName = PackageName, Assets = new AssetManager(AssetsFolder) };
            Android.App.Application.Context = application;
            application.RegisterActivityLifecycleCallbacks(this);
            Console.WriteLine($"[Host] {PackageName}: starting {LauncherActivity.Name}");
            Looper.Post(_ => application.StartActivity(new Intent(application, LauncherActivity)), null);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => running++;
        public void OnActivityStarted(Activity activity) { }
        public void OnActivityResumed(Activity activity) { }
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }

        public void OnActivityDestroyed(Activity activity)
        {
            if (--running == 0)
                Finished?.Invoke();
        }
    }

    public static class Program
    {
        /// <summary>
        /// Usage: AndroidHost cryptos|forex [--data folder]. The app's data stays in the folder
        /// (default ~/.local/share/dravalix-android) from one start to the next.
        /// </summary>
        public static int Main(string[] args)
        {
            var heads = new[] { ("cryptos", "DravaLix.Mobile.Cryptos.Droid"), ("forex", "DravaLix.Mobile.Forex.Droid") };
            var head = heads.FirstOrDefault(h => h.Item1 == args.FirstOrDefault()).Item2;
            if (head == null)
            {
                Console.Error.WriteLine("usage: AndroidHost cryptos|forex [--data folder]");
                return 2;
            }
            var dataIndex = Array.IndexOf(args, "--data");
            var data = dataIndex > 0 ? args[dataIndex + 1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "dravalix-android");
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, head)))
                root = root.Parent;
            var host = new AppHost(Path.Combine(root.FullName, head), Path.GetFullPath(data));
            host.Finished += host.Looper.Quit;
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; host.Looper.Quit(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => host.Looper.Quit();
            host.Looper.Post(_ => host.Launch(), null);
            Platform.ReadsCommands = true;
            new Thread(() =>
            {
                for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
                {
                    var command = line;
                    host.Looper.Post(_ => Run(command), null);
                }
                host.Looper.Post(_ => Platform.ReadsCommands = false, null);
            }) { IsBackground = true }.Start();
            host.Looper.Loop();
            Console.WriteLine("[Host] stopped");
            return 0;
        }

        /// <summary>`push &lt;topic or -&gt; &lt;title&gt; | &lt;body&gt;` sends a cloud message; any other line goes to the screen.</summary>
        public static void Run(string line)
        {
            var push = Regex.Match(line, @"^\s*push\s+(\S+)\s+(.*?)\s*\|\s*(.*?)\s*$");
            if (!push.Success)
                Platform.Run(line);
            else if (!FirebaseMessaging.Send(push.Groups[1].Value == "-" ? null : push.Groups[1].Value,
                new RemoteMessage(new RemoteMessage.Notification { Title = push.Groups[2].Value, Body = push.Groups[3].Value }, null)))
                Console.WriteLine($"[Firebase] not delivered: the app is not subscribed to {push.Groups[1].Value}");
        }
    }
}
