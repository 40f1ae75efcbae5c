/*
 * The analytics backend. AnalyticsTracker calls Initialize from Init, and calls TrackScreen only
 * with names that are not null.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IAnalyticsService
    {
        void Initialize();

        void TrackScreen(string screenName);

        void TrackContent(string contentType);
    }
}
