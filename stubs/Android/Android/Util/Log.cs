// Stand-in for Android.Util.Log: log lines go to the host's standard error, as logcat would show them.
namespace Android.Util
{
    public static partial class Log
    {
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Warn(string tag, string msg) => Write("W", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            var line = $"{level}/{tag}: {msg}";
            Console.Error.WriteLine(line);
            return line.Length;
        }
    }

    /// <summary>
    /// Base of the Android framework's checked exceptions.
    /// </summary>
    public partial class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message)
            : base(message)
        {
        }
    }
}
