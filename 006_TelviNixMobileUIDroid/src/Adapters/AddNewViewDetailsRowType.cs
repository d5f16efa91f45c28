/*
 * Names three row kinds for a details list: a header row, a detail row and an asset row.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public enum AddNewViewDetailsRowType
    {
        HeaderRow,
        DetailRow,
        AssetRow
    }
}
