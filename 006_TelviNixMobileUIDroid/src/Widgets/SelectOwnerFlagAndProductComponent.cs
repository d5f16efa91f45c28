using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The owner flag row above a searchable list of products.
    /// </summary>
    public class SelectOwnerFlagAndProductComponent : LinearLayout, ISelectOwnerFlagAndProductComponentAdapter
    {
        public SelectOwnerFlagAndProductComponent(Context context) : this(context, null)
        {
        }

        public SelectOwnerFlagAndProductComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.select_owner_flag_and_product_component, this, true);
        }

        public ISearchableRowComponentAdapter OwnerFlagRow => FindViewById<SearchableRowComponent>(Resource.Id.owner_flag_row);

        public ISearchableListComponentAdapter ProductSearch => FindViewById<SearchableListComponent>(Resource.Id.product_search);

        public void HideOwnerFlag() => FindViewById<SearchableRowComponent>(Resource.Id.owner_flag_row).SetVisibility(false);
    }
}
