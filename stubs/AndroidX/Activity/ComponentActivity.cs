// Stand-in for AndroidX.Activity: ComponentActivity and OnBackPressedCallback. No callback is added to
// an activity, so back closes it, as Activity does.
namespace AndroidX.Activity
{
    public partial class ComponentActivity : Android.App.Activity
    {
    }

    public abstract partial class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }

        public abstract void HandleOnBackPressed();
    }
}
