// Stand-in for the device half of Xamarin.Essentials (the served package's netstandard build only
// throws, the device being Android). It answers from the host's app context and reports on
// standard output what the device would open, share or send.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public enum DevicePlatform
    {
        Unknown,
        Android
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public string Uri { get; set; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }

        public List<string> Cc { get; set; }

        public List<string> Bcc { get; set; }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public static class AppInfo
    {
        public static string PackageName => Android.App.Application.Context?.PackageName;

        public static string Name => PackageName;

        /// <summary>
        /// VersionString and BuildString are both fixed values here, while Xamarin.Essentials reads
        /// them from the installed package.
        /// </summary>
        public static string VersionString => "1.0";

        public static string BuildString => "1";
    }

    public static class DeviceInfo
    {
        public static string Model => "Headless";

        public static string Manufacturer => "DravaLix";

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string VersionString => Environment.OSVersion.VersionString;
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), new BrowserLaunchOptions());

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), new BrowserLaunchOptions { LaunchMode = launchMode });

        public static Task OpenAsync(Uri uri) => OpenAsync(uri, new BrowserLaunchOptions());

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });

        /// <summary>
        /// Opens nothing: it only prints the mode and address and always reports true, while
        /// Xamarin.Essentials hands the address to a browser.
        /// </summary>
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            Console.WriteLine($"[Browser] {options.LaunchMode} {uri}");
            return Task.FromResult(true);
        }
    }

    public static class Share
    {
        public static Task RequestAsync(string text) => RequestAsync(new ShareTextRequest { Text = text });

        public static Task RequestAsync(string text, string title) => RequestAsync(new ShareTextRequest { Text = text, Title = title });

        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[Share] {request.Title} | {request.Subject} | {request.Text} | {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"[Email] to {string.Join(";", message.To ?? new List<string>())}: {message.Subject}");
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        /// <summary>Web addresses open in the browser; no other app is installed.</summary>
        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(new Uri(uri));

        /// <summary>
        /// True only for http and https here, while Xamarin.Essentials asks the platform whether
        /// some app can handle the address.
        /// </summary>
        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"[Launcher] {uri}");
            return Task.CompletedTask;
        }
    }
}
