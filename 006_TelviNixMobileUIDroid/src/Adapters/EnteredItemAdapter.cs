using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// The entered items of a review screen, in sections by direction (ship or return), any number
    /// selectable; each row shows the item's name, its detail and additional data as the formatter
    /// gives them.
    /// </summary>
    public class EnteredItemAdapter : BaseSectionedRecyclerAdapter<IEnteredItem, EnteredItemAdapter.ViewModel>
    {
        public EnteredItemAdapter() : base(item => item.DisplayDirection, Resource.Layout.row_entered_item, SelectionMode.AllowMultipleSelection)
        {
            ShowSections = true;
        }

        public EnteredItemFormatter Formatter { private get; set; } = EnteredItemFormatter.Default;

        public IEnumerable<IEnteredItem> SelectedEnteredItems => SelectedItems.Select(s => s.Model);

        /// <summary>
        /// Selects the rows the predicate accepts (never one whose selection is disallowed); with
        /// deselectOthers the others are cleared.
        /// </summary>
        public void Select(Func<IEnteredItem, bool> shouldSelect, bool deselectOthers)
        {
            foreach (var row in selectableData.Where(d => !d.Data.IsSection))
            {
                var select = !row.Data.Model.IsSelectionDisallowed && shouldSelect(row.Data.Model);
                if (select || deselectOthers)
                {
                    row.IsSelected = select;
                }
            }

            OnSelectionChanged?.Invoke();
            NotifyDataSetChanged();
        }

        protected override ViewModel CreateViewModel(View view) => new ViewModel(view);

        protected override void OnPopulateViewModel(ViewModel viewModel, SectionModel<IEnteredItem> data, int position)
        {
            var item = data.Model;
            viewModel.Name.Text = item.DisplayName;
            viewModel.Detail.SetTextAndVisibility(Formatter.GetDetail(item));
            viewModel.AdditionalData.SetTextAndVisibility(string.Join(", ",
                (Formatter.AdditionalDataFuncs ?? []).Select(f => f(item)).Where(d => d.HasValue())));
        }

        public class ViewModel : BaseRecyclerViewModel
        {
            public ViewModel(View view) : base(view)
            {
                Name = view.FindViewById<TextView>(Resource.Id.entered_item_name);
                Detail = view.FindViewById<TextView>(Resource.Id.entered_item_detail);
                AdditionalData = view.FindViewById<TextView>(Resource.Id.entered_item_additional_data);
            }

            public TextView Name { get; }

            public TextView Detail { get; }

            public TextView AdditionalData { get; }
        }
    }
}
