// Stand-in for AndroidX.Fragment.App: fragments, dialog fragments, the fragment manager and
// FragmentActivity. A committed transaction attaches its fragments on the main thread: each gets
// OnAttach, OnCreate, OnCreateView (its view goes into the container with the given id, or into the
// fragment's dialog), OnViewCreated and, while the activity is resumed, OnStart and OnResume.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        public FragmentActivity Activity { get; private set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public View View { get; private set; }

        public string Tag { get; private set; }

        public bool IsAdded => Activity != null && !IsRemoving;

        public bool IsRemoving { get; private set; }

        public FragmentManager ParentFragmentManager => Activity?.SupportFragmentManager;

        internal bool Resumed { get; private set; }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

        public Context RequireContext() => RequireActivity();

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        internal virtual void PerformAttach(FragmentActivity activity, int containerId, string tag, ViewGroup containerView)
        {
            Activity = activity;
            Tag = tag;
            IsRemoving = false;
            OnAttach(activity);
            OnCreate(null);
            var container = containerView ?? (containerId != 0 ? activity.FindViewById<ViewGroup>(containerId) : null);
            View = OnCreateView(activity.LayoutInflater, container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }

            PlaceView();
        }

        /// <summary>
        /// Where a view without a container goes; dialog fragments put it in their dialog.
        /// </summary>
        internal virtual void PlaceView()
        {
        }

        internal void PerformResume()
        {
            if (Resumed)
            {
                return;
            }

            OnStart();
            OnResume();
            Resumed = true;
        }

        internal void PerformPause()
        {
            if (!Resumed)
            {
                return;
            }

            OnPause();
            OnStop();
            Resumed = false;
        }

        internal virtual void PerformRemove()
        {
            IsRemoving = true;
            PerformPause();
            if (View != null)
            {
                OnDestroyView();
                View.Parent?.RemoveView(View);
            }

            OnDestroy();
            OnDetach();
            View = null;
            Activity = null;
        }
    }

    public partial class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext());

        public void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual void Dismiss() => ParentFragmentManager?.BeginTransaction().Remove(this).Commit();

        public virtual void DismissAllowingStateLoss() => Dismiss();

        public virtual void OnDismiss(IDialogInterface dialog)
        {
        }

        /// <summary>
        /// A dialog fragment added into a container of the screen shows its view there, with no dialog.
        /// </summary>
        internal override void PlaceView()
        {
            if (View?.Parent != null)
            {
                return;
            }

            Dialog = OnCreateDialog(null);
            if (View != null && View.Parent == null)
            {
                Dialog.SetContentView(View);
            }

            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += OnDialogDismissed;
            Dialog.Show();
        }

        private void OnDialogDismissed(object sender, EventArgs e)
        {
            OnDismiss(Dialog);
            if (IsAdded)
            {
                Dismiss();
            }
        }

        internal override void PerformRemove()
        {
            if (Dialog != null)
            {
                Dialog.DismissEvent -= OnDialogDismissed;
                if (Dialog.IsShowing)
                {
                    Dialog.Dismiss();
                    OnDismiss(Dialog);
                }
            }

            base.PerformRemove();
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        public FragmentTransaction BeginTransaction() => new Transaction(this);

        public Fragment FindFragmentByTag(string tag) => fragments.LastOrDefault(f => f.Tag == tag);

        internal void Add(Fragment fragment, int containerId, string tag, ViewGroup containerView = null)
        {
            fragments.Add(fragment);
            fragment.PerformAttach(Activity, containerId, tag, containerView);
            if (Activity.IsResumed)
            {
                fragment.PerformResume();
            }
        }

        internal void Remove(Fragment fragment)
        {
            if (fragments.Remove(fragment))
            {
                fragment.PerformRemove();
            }
        }

        internal void DispatchResume()
        {
            foreach (var fragment in fragments.ToList())
            {
                fragment.PerformResume();
            }
        }

        internal void DispatchPause()
        {
            foreach (var fragment in fragments.ToList())
            {
                fragment.PerformPause();
            }
        }

        internal void DispatchDestroy()
        {
            foreach (var fragment in fragments.ToList())
            {
                Remove(fragment);
            }
        }

        private sealed class Transaction : FragmentTransaction
        {
            private readonly FragmentManager manager;
            private readonly List<Action> operations = new List<Action>();

            public Transaction(FragmentManager manager)
            {
                this.manager = manager;
            }

            public override FragmentTransaction Add(Fragment fragment, string tag)
            {
                operations.Add(() => manager.Add(fragment, 0, tag));
                return this;
            }

            public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
            {
                operations.Add(() => manager.Add(fragment, containerViewId, tag));
                return this;
            }

            public override FragmentTransaction Remove(Fragment fragment)
            {
                operations.Add(() => manager.Remove(fragment));
                return this;
            }

            public override int Commit()
            {
                var work = operations.ToList();
                ActivityThread.Post(() => work.ForEach(operation => operation()));
                return 0;
            }
        }
    }

    public abstract partial class FragmentTransaction : Java.Lang.Object
    {
        public abstract FragmentTransaction Add(Fragment fragment, string tag);

        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);

        public abstract FragmentTransaction Remove(Fragment fragment);

        public abstract int Commit();
    }

    public partial class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        private FragmentManager fragmentManager;

        public FragmentManager SupportFragmentManager => fragmentManager ??= new FragmentManager(this);

        internal bool IsResumed { get; private set; }

        protected override void OnResume()
        {
            base.OnResume();
            IsResumed = true;
            SupportFragmentManager.DispatchResume();
        }

        protected override void OnPause()
        {
            IsResumed = false;
            SupportFragmentManager.DispatchPause();
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchDestroy();
            base.OnDestroy();
        }
    }
}
