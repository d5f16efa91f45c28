// Stand-in for Xamarin.ANRWatchDog: a background thread that checks the main thread answers. Every
// interval it posts a tick to the main looper; when the looper has been running one piece of work for
// longer than the interval and the tick is still waiting, the app is not responding, and the listener
// gets an ANRError.
using Android.OS;

namespace Xamarin.ANRWatchDog
{
    public partial class ANRWatchDog : Java.Lang.Object
    {
        private readonly int timeoutInterval;
        private IANRListener listener;
        private Thread thread;
        private volatile bool interrupted;

        public ANRWatchDog()
            : this(5000)
        {
        }

        public ANRWatchDog(int timeoutInterval)
        {
            this.timeoutInterval = timeoutInterval;
        }

        public bool IsAlive => thread?.IsAlive ?? false;

        public ANRWatchDog SetANRListener(IANRListener value)
        {
            listener = value;
            return this;
        }

        public void Start()
        {
            interrupted = false;
            thread = new Thread(Run) { IsBackground = true, Name = "|ANR-WatchDog|" };
            thread.Start();
        }

        public void Interrupt()
        {
            interrupted = true;
            thread?.Interrupt();
        }

        private void Run()
        {
            var looper = Looper.MainLooper;
            try
            {
                while (!interrupted)
                {
                    var answered = 0;
                    new Handler(looper).Post(() => Interlocked.Exchange(ref answered, 1));
                    Thread.Sleep(timeoutInterval);
                    if (answered == 0 && looper.BusyMillis > timeoutInterval)
                    {
                        listener?.OnAppNotResponding(new ANRError($"Application Not Responding for at least {timeoutInterval} ms."));
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }

        public partial interface IANRListener
        {
            void OnAppNotResponding(ANRError error);
        }
    }

    public partial class ANRError : Java.Lang.Exception
    {
        public ANRError(string message)
            : base(message)
        {
        }
    }
}
