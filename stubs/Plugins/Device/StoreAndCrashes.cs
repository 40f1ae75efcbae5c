// Stand-ins for Plugin.StoreReview and Microsoft.AppCenter (crash reporting): no store and no
// crash service here, so each call is reported on standard output.
using System;
using System.Linq;
using Plugin.StoreReview.Abstractions;

namespace Plugin.StoreReview.Abstractions
{
    public interface IStoreReview
    {
        void OpenStoreListing(string appId);

        void OpenStoreReviewPage(string appId);

        void RequestReview();
    }
}

namespace Plugin.StoreReview
{
    public static class CrossStoreReview
    {
        public static IStoreReview Current { get; } = new ReportedStoreReview();

        private class ReportedStoreReview : IStoreReview
        {
            public void OpenStoreListing(string appId) => Console.WriteLine($"[Store] listing of {appId}");

            public void OpenStoreReviewPage(string appId) => Console.WriteLine($"[Store] review page of {appId}");

            public void RequestReview() => Console.WriteLine("[Store] review requested");
        }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Only prints the service names and ignores appSecret, while App Center would start those
        /// services.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) =>
            Console.WriteLine($"[AppCenter] started with {string.Join(", ", services.Select(s => s.Name))}");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
