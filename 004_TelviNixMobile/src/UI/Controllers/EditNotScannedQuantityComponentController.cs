/*
 * Edits the not-scanned quantity for one product code outside containers on a persisted action.
 * Initialize seeds a text input from the action's current quantity and wires the increment and
 * decrement handlers. Every change to the input replaces the action's entry for that product,
 * saves crash recovery and calls AfterNotScannedQuantityChanged. ProductCode and
 * MaxNsQuantityAllowed are read inside Initialize, so they must be set before it runs.
 * AfterNotScannedQuantityChanged is invoked on every change, so it must be set before the first
 * change.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;
public class EditNotScannedQuantityComponentController : BaseComponentController<IEditNotScannedQuantityComponentAdapter, IAdapter>
{
    private readonly IPersistedAction action;
    private Input<string> notScannedQuantityInput;

    public EditNotScannedQuantityComponentController( IEditNotScannedQuantityComponentAdapter adapter, IAdapter parentAdapter, IPersistedAction action ) : base( adapter, parentAdapter )
    {
        this.action = action;
    }

    public void Initialize()
    {
        var nsQuantity = action.GetNonContainerNotScannedQuantityFor( ProductCode.Id );

        notScannedQuantityInput = new Input<string>( nsQuantity.ToCultureString(), _ => OnNotScannedQuantityChanged() );

        Adapter.NotScannedQuantity = notScannedQuantityInput;
        // Max length is the digit count of the maximum; for example, a maximum of 999 allows three
        // characters.
        Adapter.NsQuantityMaxLength = MaxNsQuantityAllowed.ToString().Length;
        Adapter.IncrementNotScannedQuantity = IncrementNotScannedQuantity;
        Adapter.DecrementNotScannedQuantity = DecrementNotScannedQuantity;

    }

    private int NotScannedQuantity
    {
        // Any text that does not parse as an integer, including empty text, reads as zero.
        get => ParseQuantity( notScannedQuantityInput );
        set => notScannedQuantityInput.Value = value.ToString();
    }

    private static int ParseQuantity( Input<string> quantityInput )
    {
        return int.TryParse( quantityInput.Value, out var quantity ) ? quantity : 0;
    }

    public ProductCode ProductCode { private get; set; }

    public int MinNsQuantityAllowed { private get; set; }

    public int MaxNsQuantityAllowed { private get; set; }

    public Action AfterNotScannedQuantityChanged { private get; set; }

    private void IncrementNotScannedQuantity()
    {
        NotScannedQuantity = Counter.IncrementQuantity( NotScannedQuantity, MaxNsQuantityAllowed );
    }

    private void DecrementNotScannedQuantity()
    {
        NotScannedQuantity = Counter.DecrementQuantity( NotScannedQuantity, MinNsQuantityAllowed, MaxNsQuantityAllowed );
    }

    private void OnNotScannedQuantityChanged()
    {
        SaveNsAssetEntry();
    }

    private void SaveNsAssetEntry()
    {
        // SingleOrDefault throws if more than one uncontained entry exists for the same product
        // code.
        var currentNsAsset = action.NotScannedAssets.Where( ns => ns.IsNotInContainer ).SingleOrDefault( ns => ns.ProductCode.Id == ProductCode.Id );

        if( currentNsAsset != null )
        {
            action.RemoveNotScannedAsset( currentNsAsset );
        }

        // The old entry is removed first, so each product has at most one entry. A quantity of
        // zero or less leaves no entry rather than storing an empty one.
        if( NotScannedQuantity > 0 )
        {
            action.AddNotScannedAssetToHead( new NotScannedAssetEntry { EnteredAt = DateTime.UtcNow, ProductCode = ProductCode, Quantity = NotScannedQuantity } );
        }

        SaveCrashRecovery();

        AfterNotScannedQuantityChanged();
    }
}
