using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The bar shown over a list while items are selected: cancel, an optional other action, delete,
    /// and the overflow items a screen adds.
    /// </summary>
    public class ContextMenuComponent : LinearLayout, IContextMenuComponentAdapter
    {
        private readonly List<(Button Button, Func<bool> ShouldEnable)> overflowItems = new List<(Button, Func<bool>)>();
        private Action cancelClicked;
        private Func<Task> otherClicked;
        private Func<Task> deleteClicked;

        public ContextMenuComponent(Context context) : this(context, null)
        {
        }

        public ContextMenuComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.context_menu_component, this, true);
            FindViewById<Button>(Resource.Id.context_menu_cancel).Click += (_, _) => cancelClicked?.Invoke();
            FindViewById<Button>(Resource.Id.context_menu_other).Click += async (_, _) => await (otherClicked?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.context_menu_delete).Click += async (_, _) => await (deleteClicked?.Invoke() ?? Task.CompletedTask);
        }

        public Action CancelClicked
        {
            set => cancelClicked = value;
        }

        public Func<Task> OtherClicked
        {
            set
            {
                otherClicked = value;
                FindViewById(Resource.Id.context_menu_other).SetVisibility(value != null);
            }
        }

        public Func<Task> DeleteClicked
        {
            set => deleteClicked = value;
        }

        public string OtherText
        {
            set => FindViewById<Button>(Resource.Id.context_menu_other).Text = value;
        }

        /// <summary>
        /// Shown, the overflow items are enabled as their checks say at that moment.
        /// </summary>
        public void Show()
        {
            foreach (var (button, shouldEnable) in overflowItems)
            {
                button.Enabled = shouldEnable?.Invoke() ?? true;
            }

            this.SetVisibility(true);
        }

        public void Hide() => this.SetVisibility(false);

        public void SetDeleteVisibility(bool visible) => FindViewById(Resource.Id.context_menu_delete).SetVisibility(visible);

        public void AddOverflowMenuItem(string label, Action onclick) => AddOverflowMenuItem(label, onclick, null);

        public void AddOverflowMenuItem(string label, Action onclick, Func<bool> shouldEnableMenuItem)
        {
            var button = new Button(Context) { Text = label };
            button.Click += (_, _) => onclick();
            FindViewById<LinearLayout>(Resource.Id.context_menu_overflow).AddView(button);
            overflowItems.Add((button, shouldEnableMenuItem));
        }
    }
}
