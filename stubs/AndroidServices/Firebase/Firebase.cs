// Stand-in for Firebase (Xamarin.Firebase.Messaging). Firebase needs Google Play services, which the
// host lacks: the app initialises, but asking for a messaging token fails as on a device without Play
// services, and no message ever arrives.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Tasks;
using Task = Android.Gms.Tasks.Task;

namespace Firebase
{
    public sealed partial class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp instance;

        private FirebaseApp()
        {
        }

        public static FirebaseApp InitializeApp(Context context) => instance ??= new FirebaseApp();
    }
}

namespace Firebase.Messaging
{
    public sealed partial class FirebaseMessaging : Java.Lang.Object
    {
        private FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public Task GetToken() => new CompletedTask(new Java.IO.IOException("SERVICE_NOT_AVAILABLE"));

        public Task DeleteToken() => new CompletedTask(new Java.IO.IOException("SERVICE_NOT_AVAILABLE"));
    }

    /// <summary>
    /// Base of the service that receives push messages; the host delivers none.
    /// </summary>
    public abstract partial class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public partial class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }
}
