using Android.Util;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Writes the app's log to the Android log under the app's tag.
    /// </summary>
    public class AndroidLogger : ILogger
    {
        private const string Tag = "TelviNix";

        public void Verbose(string message) => Log.Verbose(Tag, message);

        public void Info(string message) => Log.Info(Tag, message);

        public void Warn(string message) => Log.Warn(Tag, message);

        public void Error(string message, Exception ex) => Log.Error(Tag, ex == null ? message : $"{message}: {ex}");
    }
}
