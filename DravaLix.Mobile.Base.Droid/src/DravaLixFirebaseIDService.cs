/*
 * Android service for the Firebase instance ID event; on each token refresh it reads the current
 * instance ID token.
 */
using Android.App;
using Firebase.Iid;

namespace DravaLix.Mobile.Base.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class DravaLixFirebaseIDService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
        }
    }
}
