/*
 * Controller side of an expected assets entry screen: supplies line items, validates entered
 * items, exposes menu entries keyed by string with async handlers and summary rows, and builds
 * total quantity text from line items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IEnterExpectedAssetsController
    {
        List<IExpectedAssetsLineItem> GetLineItems();
        ValidatedAssets ValidateAssetEntries(IEnumerable<ItemEntryResult> assetsToValidate);
        IDictionary<string, Func<Task>> MenuItems { get; }
        IEnumerable<LabelValueRow> SummaryRows { get; }
        string FormatTotalQuantityDescription(IEnumerable<IExpectedAssetsLineItem> lineItems);
    }
}
