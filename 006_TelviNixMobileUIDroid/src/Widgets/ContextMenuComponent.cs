using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The bar shown over a list while items are selected: Cancel, an optional other action, Delete,
    /// and the overflow items, each a button.
    /// </summary>
    public class ContextMenuComponent : LinearLayout, IContextMenuComponentAdapter
    {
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
            var cancel = FindViewById<Button>(Resource.Id.context_menu_cancel);
            cancel.Text = LocalizableStrings.Cancel;
            cancel.Click += (_, _) => cancelClicked?.Invoke();
            FindViewById<Button>(Resource.Id.context_menu_other).Click += async (_, _) => await (otherClicked?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.context_menu_delete).Click += async (_, _) => await (deleteClicked?.Invoke() ?? Task.CompletedTask);
        }

        public Action CancelClicked { set => cancelClicked = value; }

        public Func<Task> OtherClicked
        {
            set
            {
                otherClicked = value;
                FindViewById<Button>(Resource.Id.context_menu_other).SetVisibility(value != null);
            }
        }

        public Func<Task> DeleteClicked { set => deleteClicked = value; }

        public string OtherText { set => FindViewById<Button>(Resource.Id.context_menu_other).Text = value; }

        public void Show() => this.SetVisibility(true);

        public void Hide() => this.SetVisibility(false);

        public void SetDeleteVisibility(bool visible) => FindViewById<Button>(Resource.Id.context_menu_delete).SetVisibility(visible);

        public void AddOverflowMenuItem(string label, Action onclick) => AddOverflowMenuItem(label, onclick, () => true);

        public void AddOverflowMenuItem(string label, Action onclick, Func<bool> shouldEnableMenuItem)
        {
            var item = new Button(Context) { Text = label };
            item.Click += (_, _) =>
            {
                if (shouldEnableMenuItem())
                {
                    onclick();
                }
            };
            FindViewById<LinearLayout>(Resource.Id.context_menu_overflow).AddView(item);
        }
    }
}
