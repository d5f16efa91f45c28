#nullable disable
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// Date limits and barcode entry shared by the full date, month/year and week/year fields.
/// </summary>
public abstract partial class DateEntryFormField
{
    /// <summary>
    /// A date that must lie in the future cannot be before today.
    /// </summary>
    public DateTime MinimumDate => GetDateValidationMode() == DateValidationMode.DateMustBeInTheFuture
        ? DateTime.Today
        : DefaultMinimumDate;

    /// <summary>
    /// A date that must lie in the past cannot be after now.
    /// </summary>
    public DateTime MaximumDate => GetDateValidationMode() == DateValidationMode.DateMustBeInThePast
        ? DateTime.Now
        : DateTimeExtensions.DefaultMaximumDate;

    public bool SupportsScanning => HasScanningSupport();

    /// <summary>
    /// Opens the scan screen for one date barcode of the given kind and returns its text, or null
    /// when nothing was scanned.
    /// </summary>
    protected async Task<string> ScanDateAsync(IAdapter adapter, ScanItemType itemType)
    {
        var options = new ScanItemsOptions
        {
            Title = Label,
            ItemType = itemType,
            OverridePrefix = BarcodePrefix,
            MinDate = MinimumDate,
            MaxDate = MaximumDate
        };

        var results = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(adapter, MobileViews.ScanItems, options);
        return results.HasItems() ? results[0].TagValueOrDefault() : null;
    }
}
