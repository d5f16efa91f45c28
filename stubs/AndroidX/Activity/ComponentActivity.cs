// Stand-in for AndroidX.Activity: ComponentActivity and its back-press dispatch. Back goes to the
// enabled OnBackPressedCallbacks, newest first; with none enabled the activity closes.
using System.Collections.Generic;
using Android.App;

namespace AndroidX.Activity
{
    public partial class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity()
        {
            OnBackPressedDispatcher = new OnBackPressedDispatcher(() => base.OnBackPressed());
        }

        public OnBackPressedDispatcher OnBackPressedDispatcher { get; }

        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();
    }

    public sealed partial class OnBackPressedDispatcher : Java.Lang.Object
    {
        private readonly List<OnBackPressedCallback> callbacks = new List<OnBackPressedCallback>();
        private readonly Action fallback;

        internal OnBackPressedDispatcher(Action fallback)
        {
            this.fallback = fallback;
        }

        public void AddCallback(OnBackPressedCallback callback)
        {
            callbacks.Add(callback);
            callback.Dispatcher = this;
        }

        internal void Remove(OnBackPressedCallback callback) => callbacks.Remove(callback);

        public void OnBackPressed()
        {
            var callback = callbacks.LastOrDefault(c => c.Enabled);
            if (callback != null)
            {
                callback.HandleOnBackPressed();
            }
            else
            {
                fallback();
            }
        }
    }

    public abstract partial class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }

        internal OnBackPressedDispatcher Dispatcher { get; set; }

        public abstract void HandleOnBackPressed();

        public void Remove() => Dispatcher?.Remove(this);
    }
}
