/*
 * Sends screen views and content selections to Firebase Analytics through one static instance
 * shared by every AnalyticsService. Initialize must run before TrackScreen or TrackContent, which
 * use that instance without a null check.
 */
using Android.App;
using Android.OS;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Plugin.CurrentActivity;
using Firebase.Analytics;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        private static FirebaseAnalytics Analytics;

        private readonly ILogger iLogger;


        public AnalyticsService(ILogger iLogger)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        public void Initialize()
        {
            Analytics = FirebaseAnalytics.GetInstance(Application.Context);
        }

        public void TrackScreen(string screenName)
        {
            // The screen is recorded against the activity that the CurrentActivity plugin reports
            // as current.
            Analytics.SetCurrentScreen(CrossCurrentActivity.Current.Activity, screenName, null);
        }

        public void TrackContent(string contentType)
        {
            Bundle surveyBundle = new Bundle();
            // The same string is logged both as the item ID and as the content type of a
            // select-content event.
            surveyBundle.PutString(FirebaseAnalytics.Param.ItemId, contentType);
            surveyBundle.PutString(FirebaseAnalytics.Param.ContentType, contentType);
            Analytics.LogEvent(FirebaseAnalytics.Event.SelectContent, surveyBundle);
        }

    }
}
