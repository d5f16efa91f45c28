// Stand-in for Firebase (Xamarin.Firebase.Messaging): the app initialises, and asking for a messaging
// token gives this app's registration token, made on the first ask and kept until it is deleted. A push
// message that the host delivers (FirebaseMessaging.Deliver) reaches the app's messaging service as
// Firebase hands it on.
using System.Collections.Generic;
using Android.App;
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

        private string token;

        public Task GetToken() => new CompletedTask(new Java.Lang.String(token ??= Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(33))));

        public Task DeleteToken()
        {
            token = null;
            return new CompletedTask((Java.Lang.Object)null);
        }

        /// <summary>
        /// A push message with this data arrives: the app's messaging service (the one whose intent
        /// filter takes com.google.firebase.MESSAGING_EVENT) is started and handed it off the main
        /// thread. False when the app has no such service.
        /// </summary>
        public static bool Deliver(IDictionary<string, string> data)
        {
            var service = ActivityThread.Application.GetType().Assembly.GetTypes().FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")));
            if (service == null)
            {
                return false;
            }

            ActivityThread.RunInBackground(() =>
            {
                var instance = (FirebaseMessagingService)Activator.CreateInstance(service);
                instance.OnCreate();
                instance.OnMessageReceived(new RemoteMessage(new Dictionary<string, string>(data)));
                instance.OnDestroy();
            });
            return true;
        }
    }

    /// <summary>
    /// Base of the service that receives push messages.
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
