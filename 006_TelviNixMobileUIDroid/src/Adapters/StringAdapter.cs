using Android.App;
using Android.Views;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// A list of plain texts, one row each.
    /// </summary>
    public class StringAdapter : BaseListAdapter<string, TextView>
    {
        public StringAdapter(Activity context, List<string> data) : base(context, data, Resource.Layout.row_string)
        {
        }

        protected override TextView CreateViewModel(View view)
        {
            return view.FindViewById<TextView>(Resource.Id.row_string_text);
        }

        protected override void PopulateViewModel(TextView viewModel, string data)
        {
            viewModel.Text = data;
        }
    }
}
