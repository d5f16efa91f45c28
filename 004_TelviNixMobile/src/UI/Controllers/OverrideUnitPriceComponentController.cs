using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Lets the worker override a line's unit price and shows a note comparing it with the original
/// price.
/// </summary>
public class OverrideUnitPriceComponentController : BaseComponentController<IOverrideUnitPriceComponentAdapter, IAdapterWithContinue>
{
    private readonly CollectMonetaryAmountComponentController amountController;

    private readonly OrderLineItem lineItem;

    public OverrideUnitPriceComponentController(
        IOverrideUnitPriceComponentAdapter adapter, 
        IAdapterWithContinue parentAdapter,
        OrderLineItem lineItem) : base(adapter, parentAdapter)
    {
        this.lineItem = lineItem;
        amountController = new CollectMonetaryAmountComponentController(
            Adapter.AmountComponent,
            ParentAdapter,
            CurrencyConfiguration.OrderCurrencies,
            OnUnitPriceOverrideChanged);
    }

    public void Initialize()
    {
        // Line items with no unit price get a separate hint, because there is no original value to
        // format.
        var hint = lineItem.UnitPrice.HasValue
            ? LocalizableStrings.OriginalPriceHintX0.FormatUsing(lineItem.UnitPriceDisplay)
            : LocalizableStrings.NoOriginalUnitPriceHint;
        var currency = CurrencyTools.GetCurrencyByIsoCurrencySymbol(lineItem?.Currency);
        // Starts from any override already saved, so reopening the screen shows the earlier value.
        amountController.Initialize(lineItem.UnitPriceOverride, currency, hint, isCurrencyReadOnly: true);
        Adapter.OriginalUnitPriceNote = GetOriginalUnitPriceNote();
    }

    private void OnUnitPriceOverrideChanged(decimal value)
    {
        Adapter.OriginalUnitPriceNote = GetOriginalUnitPriceNote();
    }

    /// <summary>
    /// Returns null, hiding the note, when the field is blank or equals the original price.
    /// </summary>
    private string GetOriginalUnitPriceNote()
    {
        // If the amount is blank, we don't want to show the original unit price note
        if ((amountController.Amount?.Value).DoesNotHaveValue())
            return null;

        // If the amount is equal to the original unit price we don't want to show the original unit price note
        return amountController.Amount?.Value != lineItem.UnitPrice
            ? lineItem.UnitPrice == null
                ? LocalizableStrings.NoOriginalUnitPriceNote
                : LocalizableStrings.OriginalUnitPriceNoteX0.FormatUsing(lineItem.UnitPriceDisplay)
            : null;
    }
    
    /// <summary>
    /// Entering the original price back returns null, so no override is stored. A null unit price
    /// counts as 0 and a blank amount also counts as 0, so a blank entry on an unpriced line
    /// returns null too.
    /// </summary>
    public MonetaryAmount GetOverrideAmount()
    {
        // Only return the override amount if it is different from the original unit price
        return (lineItem?.UnitPrice).GetValueOrDefault() == (amountController.Amount?.Value ?? decimal.Zero)
            ? null
            : amountController.Amount;
    }
}
