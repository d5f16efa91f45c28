using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The valves of a bundle or pack (EditValves): tapping a valve edits it, Add adds one.
    /// </summary>
    [Activity]
    public class EditValvesActivity : BaseActionActivity, IEditValvesAdapter
    {
        private List<ValveEntry> valves = new List<ValveEntry>();
        private Func<Task> addValve;
        private Func<ValveEntry, Task> editValve;
        private Action onSelectionChanged;
        private Action cancelSelections;
        private Func<Task> deleteSelections;

        private ListView ValveList => FindViewById<ListView>(Resource.Id.edit_valves_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.edit_valves);
            SetupActionBar(true);
            var add = FindViewById<Button>(Resource.Id.edit_valves_add);
            add.Text = LocalizableStrings.Add;
            add.Click += async (_, _) => await (addValve?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.edit_valves_delete).Click += async (_, _) => await (deleteSelections?.Invoke() ?? Task.CompletedTask);
            var cancel = FindViewById<Button>(Resource.Id.edit_valves_cancel);
            cancel.Text = LocalizableStrings.ButtonCancel;
            cancel.Click += (_, _) => cancelSelections?.Invoke();

            ValveList.ItemClick += async (_, args) => await (editValve?.Invoke(valves.ElementAtOrDefault(args.Position)) ?? Task.CompletedTask);
            EditValvesController.Create(this);
        }

        public string Instructions
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.edit_valves_instructions).Text = value);
        }

        public IEnumerable<ValveEntry> EnteredValves
        {
            set => RunOnUiThread(() =>
            {
                valves = value?.ToList() ?? new List<ValveEntry>();
                ValveList.ClearChoices();
                ValveList.Adapter = new ItemWithDetailAdapter(this, valves.Select(v => new ItemWithDetail
                {
                    Item = $"{v.ValveNumber}. {v.SerialNumber}",
                    Detail = v.SecondaryText
                }).ToList(), null);
            });
        }

        public IEnumerable<ValveEntry> SelectedValves => valves.Where((_, position) => ValveList.IsItemChecked(position)).ToList();

        public bool CanAddValve
        {
            set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.edit_valves_add).Enabled = value);
        }

        public Func<Task> AddValve
        {
            set => addValve = value;
        }

        public Func<ValveEntry, Task> EditValve
        {
            set => editValve = value;
        }

        public Action OnSelectionChanged
        {
            set => onSelectionChanged = value;
        }

        public bool ShowContextMenu
        {
            set => RunOnUiThread(() =>
            {
                FindViewById(Resource.Id.edit_valves_delete).SetVisibility(value);
                FindViewById(Resource.Id.edit_valves_cancel).SetVisibility(value);
            });
        }

        public void DeselectAll() => RunOnUiThread(() =>
        {
            ValveList.ClearChoices();
            ValveList.InvalidateViews();
        });

        public Action CancelSelections
        {
            set => cancelSelections = value;
        }

        public Func<Task> DeleteSelections
        {
            set => deleteSelections = value;
        }
    }
}
