/*
 * Holds the inputs for one product code lookup: the asset, the entry mode for feedback, the
 * adapter, and an error callback, where null clears the error.
 */
using System;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core;

public class ProductCodeLookupOptions
{
    public AssetEntry Asset { get; set; }
    public ShipReturnMode EntryMode { get; set; }
    public IAdapter Adapter { get; set; }
    public Action<string> ErrorMessageAction { get; set; }
}
