// Stand-in for the Android part of the Sentry SDK (Sentry.Android and the Android and Native options of
// SentryOptions), which the net10.0 Sentry package lacks. The options hold what the app sets; on the
// host there is no logcat to attach and no native crash handler.
using System.Runtime.CompilerServices;
using Sentry.Android;

namespace Sentry.Android
{
    public enum LogCatIntegrationType
    {
        None = 0,
        Unhandled = 1,
        Errors = 2,
        All = 3,
    }

    public partial class AndroidOptions
    {
        public LogCatIntegrationType LogCatIntegration { get; set; } = LogCatIntegrationType.None;

        public int LogCatMaxLines { get; set; } = 1000;
    }

    public partial class NativeOptions
    {
        public bool AnrEnabled { get; set; }
    }
}

namespace Sentry
{
    public static partial class SentryOptionsAndroidExtensions
    {
        private static readonly ConditionalWeakTable<SentryOptions, AndroidOptions> AndroidTable = new ConditionalWeakTable<SentryOptions, AndroidOptions>();
        private static readonly ConditionalWeakTable<SentryOptions, NativeOptions> NativeTable = new ConditionalWeakTable<SentryOptions, NativeOptions>();

        extension(SentryOptions options)
        {
            public AndroidOptions Android => AndroidTable.GetValue(options, _ => new AndroidOptions());

            public NativeOptions Native => NativeTable.GetValue(options, _ => new NativeOptions());
        }
    }
}
