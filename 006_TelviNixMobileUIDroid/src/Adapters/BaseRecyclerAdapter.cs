/*
 * Generic RecyclerView adapter that wraps each model in a row record holding selection flags,
 * inflates one row layout per item, and lets subclasses create and fill the view holders. During
 * binding, the row's selection flag is copied onto the holder. Binding also installs click and
 * long-press delegates, which either call caller-supplied callbacks or toggle selection according
 * to SelectionMode. Mutating methods change the wrapped list first. They then raise
 * OnSelectionChanged and send the matching RecyclerView notification so the affected rows redraw.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public abstract class BaseRecyclerAdapter<TModel, TViewModel> : RecyclerView.Adapter
        where TModel : class
        where TViewModel : BaseRecyclerViewModel
    {
        /// <summary>
        /// Backing list for every row. Indexes in it are adapter positions, and each entry keeps
        /// the row's selection state next to its model.
        /// </summary>
        protected readonly List<SelectableData<TModel>> selectableData;
        private readonly int rowResource;

        protected abstract TViewModel CreateViewModel(View view);
        protected abstract void OnPopulateViewModel(TViewModel viewModel, TModel data, int position);

        /// <summary>
        /// A null data list leaves selectableData null, in which case SelectedItems yields an empty
        /// sequence.
        /// </summary>
        protected BaseRecyclerAdapter(List<TModel> data, int rowResource, Models.SelectionMode selectionMode)
        {
            selectableData = data?
                .Select(d => new SelectableData<TModel>
                {
                    Data = d
                })
                .ToList();
            SelectionMode = selectionMode;
            this.rowResource = rowResource;
        }

        public IEnumerable<TModel> Data => selectableData.Select(d => d.Data);
        public IEnumerable<TModel> SelectedItems => selectableData?.Where(d => d.IsSelected).Select(d => d.Data) ?? [];
        public Models.SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Ids are adapter positions, so an item's id changes when rows are inserted or removed
        /// before it.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public Func<TModel, Task> OnClick { private get; set; }
        public bool DisableItemOnClick { private get; set; }
        public Func<TModel, Task> OnLongPress { private get; set; }
        public Func<Task> OnPullDownGesture { get; set; }

        /// <summary>
        /// Every row uses the same layout, and the subclass wraps the inflated view in its own
        /// holder type.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(rowResource, parent, false);
            return CreateViewModel(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            PopulateViewModel(holder as TViewModel, selectableData[position], position);
        }

        public void AddItem(TModel item)
        {
            selectableData.Add(new SelectableData<TModel> { Data = item });

            OnSelectionChanged?.Invoke();
            NotifyItemInserted(selectableData.Count - 1);
        }

        public void AddItems(IEnumerable<TModel> items)
        {
            selectableData.AddRange(items.Select(i => new SelectableData<TModel> { Data = i }));

            // The start is computed after appending, so it is the index of the first new row. With
            // 5 rows and 3 added, ItemCount is 8 and the range starts at 5.
            var itemCount = items.Count();
            var positionStart = Math.Max(0, ItemCount - itemCount);

            OnSelectionChanged?.Invoke();
            NotifyItemRangeInserted(positionStart, itemCount);
        }

        /// <summary>
        /// Replaces the whole list, so every row starts unselected. BeforeUpdate runs while the old
        /// rows are still present.
        /// </summary>
        public virtual void Update(IEnumerable<TModel> items)
        {
            BeforeUpdate();

            selectableData.Clear();
            selectableData.AddRange(items.Select(i => new SelectableData<TModel> { Data = i }));

            NotifyDataSetChanged();
        }

        protected virtual void BeforeUpdate() { }

        /// <summary>
        /// Matches by reference, because == on a class-constrained type parameter compares
        /// references. The index is read before removal so the notification names the slot the row
        /// occupied.
        /// </summary>
        public void RemoveItem(TModel item)
        {
            var data = selectableData.FirstOrDefault(d => d.Data == item);
            if (data != null)
            {
                var position = selectableData.IndexOf(data);
                selectableData.Remove(data);

                OnSelectionChanged?.Invoke();
                NotifyItemRemoved(position);
            }
        }

        public override int ItemCount => selectableData.Count;

        /// <summary>
        /// Runs on every bind because holders are recycled. Handlers are reassigned each time so a
        /// reused holder never keeps delegates captured for a previous row.
        /// </summary>
        protected void PopulateViewModel(TViewModel viewModel, SelectableData<TModel> item, int position)
        {
            viewModel.IsSelected = item.IsSelected;
            SetClickHandler(viewModel, item);
            SetLongPressHandler(viewModel, item);
            OnPopulateViewModel(viewModel, item.Data, position);
        }

        /// <summary>
        /// Precedence: DisableItemOnClick clears the handler, an OnClick callback wins next, and
        /// otherwise a tap toggles the row's selection.
        /// </summary>
        private void SetClickHandler(TViewModel viewModel, SelectableData<TModel> item)
        {
            if (DisableItemOnClick)
            {
                viewModel.OnClick = null;
            }
            else if (OnClick != null)
            {
                viewModel.OnClick = async () => await OnClick(item.Data);
            }
            else
            {
                viewModel.OnClick = async () => await ToggleSelection(item, viewModel);
            }
        }

        /// <summary>
        /// While nothing is selected, a long press calls the callback. Once any row is selected it
        /// toggles selection instead, skipping rows with SelectionDisabled. Without an OnLongPress
        /// callback a long press does nothing, even in selection mode.
        /// </summary>
        private void SetLongPressHandler(TViewModel viewModel, SelectableData<TModel> item)
        {
            if (OnLongPress != null)
            {
                viewModel.OnLongPress = async () =>
                {
                    if (SelectedItems.None())
                    {
                        await OnLongPress(item.Data);
                    }
                    else if (!item.SelectionDisabled)
                    {
                        await ToggleSelection(item, viewModel);
                    }
                };
            }
            else
            {
                viewModel.OnLongPress = null;
            }
        }

        public Action OnSelectionChanged { protected get; set; }

        /// <summary>
        /// With SelectionMode.None taps change nothing. In single-selection mode every row is
        /// cleared before the tapped one is set, so at most one stays selected. Tapping a selected
        /// row clears it in any mode.
        /// </summary>
        private Task ToggleSelection(SelectableData<TModel> item, TViewModel viewModel)
        {
            if (SelectionMode == Models.SelectionMode.None)
            {
                return Task.CompletedTask;
            }

            if (item.IsSelected)
            {
                item.IsSelected = false;
            }
            else
            {
                if (SelectionMode == Models.SelectionMode.AllowSingleSelection)
                {
                    DeselectAll();
                }

                item.IsSelected = true;
            }

            OnSelectionChanged?.Invoke();
            // The whole list is redrawn because a single-selection change can clear a row anywhere
            // in the list.
            NotifyDataSetChanged();

            return Task.CompletedTask;
        }

        public void DeselectAll()
        {
            foreach (var item in selectableData.Where(i => i.IsSelected))
            {
                item.IsSelected = false;
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Positions outside the list are ignored.
        /// </summary>
        public void DeselectItem(int position)
        {
            if (position >= 0 && position < selectableData.Count)
            {
                selectableData[position].IsSelected = false;
                NotifyItemChanged(position);
                OnSelectionChanged?.Invoke();
            }
        }

        /// <summary>
        /// Row wrapper. The constraint limits it to the adapter's model type or a subtype.
        /// </summary>
        protected class SelectableData<TData> where TData : TModel
        {
            public TData Data { get; set; }
            public bool IsSelected { get; set; }
            public bool SelectionDisabled { get; set; }
        }
    }
}
