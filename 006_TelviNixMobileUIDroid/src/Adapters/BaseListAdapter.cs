/*
 * Abstract base for the list adapters: it owns the backing list and inflates rows with the
 * view-holder pattern. Subclasses look up widgets in CreateViewModel and fill them in
 * PopulateViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public abstract class BaseListAdapter<TModel, TViewModel> : BaseAdapter<TModel>
        where TViewModel : class
    {
        protected abstract TViewModel CreateViewModel(View view);
        protected abstract void PopulateViewModel(TViewModel viewModel, TModel data);
        protected List<TModel> Data { get; }
        protected Activity Context { get; }
        /// <summary>
        /// Only subclasses can write it, and it is read only on inflation, so a subclass may set it
        /// in its own constructor after the base one runs.
        /// </summary>
        protected int RowResource { private get; set; }

        protected BaseListAdapter(Activity context, List<TModel> data, int rowResource)
        {
            Context = context;
            Data = data;
            RowResource = rowResource;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            TViewModel viewModel;
            if (view == null)
            {
                view = Context.LayoutInflater.Inflate(RowResource, parent, false);
                viewModel = CreateViewModel(view);
                view.Tag = viewModel.ToJavaObject();
            }
            else
            {
                // A recycled view recovers its view model from Tag. The as cast yields null if Tag
                // holds something else, which is why subclasses check for null.
                viewModel = view.Tag.ToNetObject() as TViewModel;
            }

            if (Data == null || Data.Count == 0)
            {
                return view;
            }

            // ElementAtOrDefault returns default for an out-of-range position, so such a position,
            // like a null entry, returns the view unbound.
            var data = Data.ElementAtOrDefault(position);
            if (data == null)
            {
                return view;
            }

            PopulateViewModel(viewModel, data);
            return view;
        }

        public override int Count => Data.Count;

        public override TModel this[int position] => Data[position];
    }
}
