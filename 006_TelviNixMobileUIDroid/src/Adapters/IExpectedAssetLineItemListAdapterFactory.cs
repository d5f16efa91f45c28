/*
 * Builds a list adapter for expected-asset line items, or returns null, wired to an async callback
 * for a selected item.
 */
using Android.Widget;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Adapters;

public interface IExpectedAssetLineItemListAdapterFactory
{
    IListAdapter? GetAdapterFor(List<IExpectedAssetsLineItem> lineItems,
        Func<IExpectedAssetsLineItem, Task> lineItemSelected);
}
