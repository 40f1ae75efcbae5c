using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Mappers.Contracts;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Framework.Analytics
{
    public static class Analytics
    {
        public static AnalyticsTracker Current { get; } = new AnalyticsTracker();
    }

    /// <summary>
    /// Sends screens to the registered analytics service. With mapScreenName the name is a view
    /// model's type name, turned into a screen name by the screen mapper; names it does not know
    /// are not sent.
    /// </summary>
    public class AnalyticsTracker
    {
        public void Init()
        {
            ServiceLocator.Resolve<IAnalyticsService>().Initialize();
        }

        public void TrackScreen(string screenName, bool mapScreenName = false)
        {
            if (mapScreenName)
            {
                screenName = ServiceLocator.Resolve<IAnalyticsScreenMapper>().Convert(screenName);
            }

            if (screenName != null)
            {
                ServiceLocator.Resolve<IAnalyticsService>().TrackScreen(screenName);
            }
        }
    }
}
