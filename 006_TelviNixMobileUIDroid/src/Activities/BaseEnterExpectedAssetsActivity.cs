using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// An enter-assets step on the expected-assets component (an audit's, a fill's with work orders): its
    /// summary rows, scan and key-in buttons, quantity description, the lines' list and the step's menu items.
    /// The screen shows the lines as its own rows.
    /// </summary>
    public abstract class BaseEnterExpectedAssetsActivity : BaseActionActivity, IEnterExpectedAssetsComponentAdapter
    {
        private const int ActionMenuItemId = 1;
        private readonly List<(string Title, Func<Task> Run)> menuItems = new List<(string, Func<Task>)>();
        private Func<Task> scan;
        private Func<Task> keyIn;

        protected Func<IExpectedAssetsLineItem, Task> lineItemSelected;

        protected abstract ListView Lines { get; }

        protected abstract int SummaryRowsId { get; }

        protected abstract int QuantityDescriptionId { get; }

        /// <summary>
        /// Names the scan and key-in buttons of the layout and runs what the controller set for them.
        /// </summary>
        protected void SetupEntryButtons(int scanId, int keyInId)
        {
            var scanButton = FindViewById<Button>(scanId);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
            var keyInButton = FindViewById<Button>(keyInId);
            keyInButton.Text = LocalizableStrings.MenuItemEnterKeyFields;
            keyInButton.Click += async (_, _) => await keyIn.SafeInvokeAsync();
        }

        public IEnumerable<IValueRow> SummaryRows
        {
            set
            {
                var texts = value.Select(row => row is LabelValueRow labelled ? $"{labelled.Label?.Invoke(Action)}: {labelled.Value(Action)}" : row.Value(Action)).ToList();
                RunOnUiThread(() =>
                {
                    var rows = FindViewById<LinearLayout>(SummaryRowsId);
                    rows.RemoveAllViews();
                    texts.ForEach(text => rows.AddView(new TextView(this) { Text = text }));
                });
            }
        }

        public abstract List<IExpectedAssetsLineItem> LineItems { set; }

        public Func<IExpectedAssetsLineItem, Task> LineItemSelected
        {
            set => lineItemSelected = value;
        }

        public void AddMenuItem(string title, Func<Task> func)
        {
            menuItems.Add((title, func));
            InvalidateOptionsMenu();
        }

        public void ScrollToPosition(int position) => RunOnUiThread(() => Lines.SetSelection(position));

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public string QuantityDescription
        {
            set => RunOnUiThread(() => FindViewById<TextView>(QuantityDescriptionId).Text = value);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (var i = 0; i < menuItems.Count; i++)
            {
                menu.Add(0, ActionMenuItemId + i, 0, menuItems[i].Title);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var index = item.ItemId - ActionMenuItemId;
            if (index < 0 || index >= menuItems.Count)
            {
                return base.OnOptionsItemSelected(item);
            }

            _ = menuItems[index].Run();
            return true;
        }
    }
}
