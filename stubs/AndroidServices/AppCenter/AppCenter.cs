// Stand-in for Microsoft AppCenter (Analytics and Crashes). The AppCenter service is shut down and its
// SDK is not served: Start records which services the app started, events and errors are kept in memory
// while a service is started (nothing is sent anywhere), and crash reports from a previous session never
// exist on the host.
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static partial class AppCenter
    {
        private static readonly HashSet<Type> started = new HashSet<Type>();

        public static string UserId { get; private set; }

        internal static bool IsStarted(Type service)
        {
            lock (started)
            {
                return started.Contains(service);
            }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            if (string.IsNullOrEmpty(appSecret))
            {
                return;
            }

            lock (started)
            {
                started.UnionWith(services);
            }
        }

        public static void SetUserId(string userId) => UserId = userId;
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static partial class Analytics
    {
        private static readonly List<(string name, IDictionary<string, string> properties)> events = new List<(string, IDictionary<string, string>)>();

        public static IReadOnlyList<(string name, IDictionary<string, string> properties)> Events
        {
            get
            {
                lock (events)
                {
                    return events.ToList();
                }
            }
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Analytics)))
            {
                return;
            }

            lock (events)
            {
                events.Add((name, properties));
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static partial class Crashes
    {
        private static readonly List<(Exception error, IDictionary<string, string> properties)> errors = new List<(Exception, IDictionary<string, string>)>();

        public static Func<ErrorReport, bool> ShouldProcessErrorReport { get; set; }

        public static Func<ErrorReport, IEnumerable<ErrorAttachmentLog>> GetErrorAttachments { get; set; }

        public static IReadOnlyList<(Exception error, IDictionary<string, string> properties)> Errors
        {
            get
            {
                lock (errors)
                {
                    return errors.ToList();
                }
            }
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Crashes)))
            {
                return;
            }

            lock (errors)
            {
                errors.Add((exception, properties));
            }
        }
    }

    public partial class ErrorReport
    {
        public string StackTrace { get; set; }
    }

    public partial class ErrorAttachmentLog
    {
        private ErrorAttachmentLog(string text, string fileName)
        {
            Text = text;
            FileName = fileName;
        }

        public string Text { get; }

        public string FileName { get; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) => new ErrorAttachmentLog(text, fileName);
    }
}
