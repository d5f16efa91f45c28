// Stand-in for Android.App.Activity and Window: a screen of the app. The host (ActivityThread) creates
// activities from intents and runs their lifecycle; SetContentView inflates a layout from the app's
// res/layout XML into the window, where FindViewById finds the views by id.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public partial class Activity : ContextWrapper
    {
        private Window window;
        private MenuInflater menuInflater;

        public Activity()
            : base(null)
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual Intent Intent { get; set; }

        public virtual Window Window => window ??= new Window(this);

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual MenuInflater MenuInflater => menuInflater ??= new MenuInflater(this);

        public View CurrentFocus => Window.CurrentFocus;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// The screen's title, as its action bar shows it.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The options menu that OnCreateOptionsMenu filled, or null when none was made.
        /// </summary>
        public IMenu OptionsMenu { get; private set; }

        internal Lifecycle State { get; set; }

        internal enum Lifecycle
        {
            Initialized,
            Created,
            Started,
            Resumed,
            Paused,
            Stopped,
            Destroyed
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void InvalidateOptionsMenu() => ActivityThread.Post(CreateOptionsMenu);

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

        /// <summary>
        /// Offers the key to the focused view first, then to OnKeyDown or OnKeyUp.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (CurrentFocus?.DispatchKeyEvent(e) == true)
            {
                return true;
            }

            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        /// <summary>
        /// Without an override, back closes the screen.
        /// </summary>
        public virtual void OnBackPressed() => Finish();

        public virtual void SetContentView(int layoutResId)
        {
            var content = Window.Content;
            content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResId, content, true);
        }

        public virtual void SetContentView(View view)
        {
            var content = Window.Content;
            content.RemoveAllViews();
            content.AddView(view);
        }

        public T FindViewById<T>(int id)
            where T : View => Window.DecorView.FindViewById<T>(id);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        /// <summary>
        /// Runs at once on the main thread; from any other thread the action is posted to it.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                ActivityThread.Post(action);
            }
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) =>
            ActivityThread.StartActivity(this, intent, this, requestCode);

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null, -1);

        public virtual void Finish()
        {
            if (IsFinishing)
            {
                return;
            }

            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            State = Lifecycle.Created;
            OnPostCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            if (State == Lifecycle.Stopped)
            {
                OnRestart();
            }

            OnStart();
            State = Lifecycle.Started;
        }

        internal void PerformResume()
        {
            OnResume();
            State = Lifecycle.Resumed;
            OnPostResume();
            if (OptionsMenu == null)
            {
                CreateOptionsMenu();
            }
        }

        internal void PerformPause()
        {
            OnPause();
            State = Lifecycle.Paused;
        }

        internal void PerformStop()
        {
            OnStop();
            State = Lifecycle.Stopped;
        }

        internal void PerformDestroy()
        {
            OnDestroy();
            State = Lifecycle.Destroyed;
            IsDestroyed = true;
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) =>
            OnActivityResult(requestCode, resultCode, data);

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        private void CreateOptionsMenu()
        {
            var menu = new Menu(OnOptionsItemSelected);
            OptionsMenu = OnCreateOptionsMenu(menu) && OnPrepareOptionsMenu(menu) ? menu : null;
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public partial class Window : Java.Lang.Object
    {
        internal Window(Activity activity)
        {
            var decor = new FrameLayout(activity);
            Content = new FrameLayout(activity) { Id = ContentId };
            decor.AddView(Content);
            DecorView = decor;
        }

        /// <summary>
        /// Id of the frame that holds the content view (android.R.id.content).
        /// </summary>
        public const int ContentId = 0x01020002;

        public View DecorView { get; }

        internal FrameLayout Content { get; }

        public View CurrentFocus => DecorView.FindFocus();
    }
}
