// Stand-in for Android's list views and adapters (ListView, AdapterView, BaseAdapter, IListAdapter,
// which here also carries the members of Android's IAdapter).
// On the host a list makes a row view for every item of its adapter (there is no screen to limit it
// to the visible rows), reusing the previous row view at the same position as a device recycles rows,
// and remakes them when the adapter reports a change. Lists are IRowsViews: the host prints their rows
// numbered and taps them by number.
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A view that shows an adapter's items as rows (a list, a recycler view), for the host to print
    /// and tap by position.
    /// </summary>
    internal interface IRowsView
    {
        IReadOnlyList<View> Rows { get; }

        bool IsRowChecked(int position);

        /// <summary>
        /// Taps the row as a user does; false when the view or the row takes no tap.
        /// </summary>
        bool TapRow(int position);
    }

    public partial interface IListAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
        bool IsEnabled(int position);
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        private readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual bool IsEnabled(int position) => true;

        public void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public void NotifyDataSetChanged()
        {
            foreach (var observer in observers.ToArray())
            {
                observer.OnChanged();
            }
        }
    }

    /// <summary>
    /// Adapter of typed items.
    /// </summary>
    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>
        /// Raises ItemClick for the row at position, as a tap on it does.
        /// </summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handlers = ItemClick;
            handlers?.Invoke(this, new ItemClickEventArgs(position));
            return handlers != null;
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public partial class ListView : AdapterView, IRowsView
    {
        private readonly HashSet<int> checkedPositions = new HashSet<int>();
        private readonly Observer observer;
        private IListAdapter adapter;

        public ListView(Context context)
            : this(context, null)
        {
        }

        public ListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            observer = new Observer(this);
            ChoiceMode = attrs?.GetAttributeValue(AndroidNamespace, "choiceMode") switch
            {
                "singleChoice" => ChoiceMode.Single,
                "multipleChoice" => ChoiceMode.Multiple,
                _ => ChoiceMode.None
            };
        }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
                checkedPositions.Clear();
                LayoutRows();
            }
        }

        public ChoiceMode ChoiceMode { get; set; }

        public int Count => adapter?.Count ?? 0;

        public int DividerHeight { get; set; } = 1;

        /// <summary>
        /// Every row is laid out on the host, so the first one is always the first shown.
        /// </summary>
        public int FirstVisiblePosition => 0;

        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedPositions.Count == 1 ? checkedPositions.First() : -1;

        public long GetItemIdAtPosition(int position) => adapter?.GetItemId(position) ?? long.MinValue;

        public bool IsItemChecked(int position) => checkedPositions.Contains(position);

        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.Single && value)
            {
                checkedPositions.Clear();
            }

            if (value)
            {
                checkedPositions.Add(position);
            }
            else
            {
                checkedPositions.Remove(position);
            }
        }

        public void ClearChoices() => checkedPositions.Clear();

        public void SetSelection(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        /// <summary>
        /// Remakes the rows from the adapter, as a redraw of the list does.
        /// </summary>
        public void InvalidateViews() => LayoutRows();

        IReadOnlyList<View> IRowsView.Rows => Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();

        bool IRowsView.IsRowChecked(int position) => IsItemChecked(position);

        bool IRowsView.TapRow(int position)
        {
            if (!Enabled || adapter == null || position < 0 || position >= Math.Min(adapter.Count, ChildCount) || !adapter.IsEnabled(position))
            {
                return false;
            }

            PerformItemClick(GetChildAt(position), position, adapter.GetItemId(position));
            return true;
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            // As on a device, a click on a row of a choice list checks that row.
            if (ChoiceMode != ChoiceMode.None)
            {
                SetItemChecked(position, ChoiceMode != ChoiceMode.Multiple || !IsItemChecked(position));
            }

            return base.PerformItemClick(view, position, id);
        }

        private void LayoutRows()
        {
            var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
            RemoveAllViews();
            if (adapter == null)
            {
                return;
            }

            for (var position = 0; position < adapter.Count; position++)
            {
                var convertView = position < old.Count ? old[position] : null;
                var row = adapter.GetView(position, convertView, this);
                if (row != null)
                {
                    row.Parent?.RemoveView(row);
                    AddView(row);
                }
            }
        }

        private sealed class Observer : DataSetObserver
        {
            private readonly ListView owner;

            public Observer(ListView owner)
            {
                this.owner = owner;
            }

            public override void OnChanged() => owner.LayoutRows();
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }
}

namespace Android.Database
{
    /// <summary>
    /// Stand-in for Android.Database.DataSetObserver: told when an adapter's data changes.
    /// </summary>
    public abstract partial class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}
