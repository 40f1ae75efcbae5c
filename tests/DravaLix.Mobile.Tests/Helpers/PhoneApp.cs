using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.StandIn.AndroidHost;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace DravaLix.Mobile.Tests.Helpers
{
    /// <summary>
    /// One app started as on a phone, the Android host's way, against the stand-in server started
    /// in-process; what the device prints is kept in Output.
    /// </summary>
    public sealed class PhoneApp : IAsyncDisposable
    {
        public const string Forex = "DravaLix.Mobile.Forex.Droid";
        public const string Cryptos = "DravaLix.Mobile.Cryptos.Droid";

        private static readonly Lazy<Task<WebApplication>> server = new Lazy<Task<WebApplication>>(() => TestApp.StartServerAsync());
        private static readonly OutputCapture capture = new OutputCapture();
        private readonly Thread thread;
        /// <summary>Where this app's own lines begin in Output.</summary>
        private readonly int outputStart = capture.Lines.Count;

        private PhoneApp(AppHost host)
        {
            Host = host;
            thread = new Thread(host.Looper.Loop) { IsBackground = true, Name = "main" };
        }

        public AppHost Host { get; }

        /// <summary>The folder that holds the app's data; a start with the same folder goes on from this one.</summary>
        public string DataRoot { get; private set; }

        public static T Resolve<T>() => Mobile.Framework.IoC.ServiceLocator.Resolve<T>();

        public static string ServerUrl => server.Value.Result.Urls.First();

        public static Task<WebApplication> Server => server.Value;

        public static IReadOnlyList<string> Output => capture.Lines;

        /// <summary>Starts the head with a new data folder, or the given one to start again where a run stopped.</summary>
        public static async Task<PhoneApp> StartAsync(string head, string dataFolder = null, params (string Key, string Value)[] settings)
        {
            var url = (await server.Value).Urls.First();
            var assets = Directory.CreateTempSubdirectory("dravalix-assets-").FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(TestApp.Root, head, "Assets")))
                File.Copy(file, Path.Combine(assets, Path.GetFileName(file)));
            var appSettings = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(assets, "appsettings.json")).Replace("http://127.0.0.1:5080", url.TrimEnd('/')));
            foreach (var (key, value) in settings)
                appSettings[key] = value;
            File.WriteAllText(Path.Combine(assets, "appsettings.json"), JsonConvert.SerializeObject(appSettings));
            var host = new AppHost(Path.Combine(TestApp.Root, head), dataFolder ??= Directory.CreateTempSubdirectory("dravalix-app-").FullName) { AssetsFolder = assets };
            // A phone starts each app in a new process.
            TestApp.UseNewDataFolder();
            var app = new PhoneApp(host) { DataRoot = dataFolder };
            app.thread.Start();
            await host.Looper.InvokeAsync(host.Launch);
            await app.WaitFor(() => Application.Current?.MainPage != null);
            return app;
        }

        /// <summary>The page on top: the last modal or popup, else the current page down the tabs and navigation stacks.</summary>
        public static Page Shown
        {
            get
            {
                Page page = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault()
                    ?? Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() ?? Application.Current.MainPage;
                while (page is IPageContainer<Page> container && container.CurrentPage != null)
                    page = container.CurrentPage;
                return page;
            }
        }

        public static TabbedPage MainTab => Application.Current.MainPage as TabbedPage;

        /// <summary>The elements of the page on top, its toolbar items first.</summary>
        public static IEnumerable<Element> Elements => Shown.ToolbarItems.Cast<Element>().Concat(Shown.Descendants());

        /// <summary>Taps the element with the automation id, as a finger would, through the stand-in screen.</summary>
        public static void Tap(string automationId) => Xamarin.Forms.Platform.Android.Platform.Run($"tap {automationId}");

        /// <summary>Taps the row of the item in the list with the automation id.</summary>
        public static void TapRow(string listAutomationId, object item)
        {
            var list = (ListView)Elements.First(e => e.AutomationId == listAutomationId);
            list.NotifyRowTapped(list.ItemsSource.Cast<object>().ToList().IndexOf(item), null);
        }

        /// <summary>Agrees to the terms shown on a first start and waits for the main tabs.</summary>
        public async Task AgreeToTermsAsync()
        {
            await WaitFor(() => Shown?.BindingContext is TermsConditionsViewModel);
            await Ui(() => ((TermsConditionsViewModel)Shown.BindingContext).AgreeTappedCommand.Execute(null));
            await WaitFor(() => MainTab != null);
        }

        /// <summary>Waits for the view model of the page on top.</summary>
        public Task<T> WaitForViewModel<T>(int seconds = 15) where T : class =>
            WaitFor(() => Shown?.BindingContext as T, vm => vm != null, seconds);

        public Task<T> Ui<T>(Func<T> function) => Host.Looper.InvokeAsync(function);

        public Task Ui(Action action) => Host.Looper.InvokeAsync(action);

        /// <summary>Waits until the condition, checked on the main thread, holds.</summary>
        public async Task WaitFor(Func<bool> condition, int seconds = 15)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!await Ui(condition))
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The app did not get there in time. Output:\n" + string.Join("\n", Output.Skip(Math.Max(0, Output.Count - 40))));
                await Task.Delay(50);
            }
        }

        public async Task<T> WaitFor<T>(Func<T> probe, Func<T, bool> until, int seconds = 15)
        {
            T value = default;
            await WaitFor(() => until(value = probe()), seconds);
            return value;
        }

        /// <summary>Waits for a line with the text among the lines this app printed.</summary>
        public Task WaitForOutput(string text, int seconds = 15) => WaitFor(() => Output.Skip(outputStart).Any(l => l.Contains(text)), seconds);

        public async ValueTask DisposeAsync()
        {
            Host.Looper.Quit();
            await Task.Run(() => thread.Join(5000));
        }

        private sealed class OutputCapture : TextWriter
        {
            private readonly TextWriter original = Console.Out;
            private readonly List<string> lines = new List<string>();
            private readonly StringBuilder line = new StringBuilder();

            public OutputCapture() => Console.SetOut(this);

            public override Encoding Encoding => Encoding.UTF8;

            public IReadOnlyList<string> Lines { get { lock (lines) return lines.ToList(); } }

            public override void Write(char value)
            {
                lock (lines)
                {
                    if (value == '\n') { lines.Add(line.ToString()); line.Clear(); }
                    else if (value != '\r') line.Append(value);
                }
            }
        }
    }
}
