using Android.Views;
using Android.Widget;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// The header row of a sectioned list: a spacer above and the section's title.
    /// </summary>
    public class SectionViewModel : BaseRecyclerViewModel
    {
        public SectionViewModel(View view) : base(view)
        {
            TopMargin = view.FindViewById<View>(Resource.Id.section_header_top_margin);
            SectionTitle = view.FindViewById<TextView>(Resource.Id.section_header_title);
        }

        public View TopMargin { get; }

        public TextView SectionTitle { get; }
    }
}
