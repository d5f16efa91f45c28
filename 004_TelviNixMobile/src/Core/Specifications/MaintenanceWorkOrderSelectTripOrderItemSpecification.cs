/*
 * Sorts a scan in the maintenance select-trip step. A tag with the work order number prefix must
 * pass the work order check; otherwise a tag with the trip prefix must pass the local maintenance
 * trip check. A prefix match commits to that check, so a failure returns false without trying the
 * other. A tag matching neither prefix still passes, typed UnknownItem.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

public class MaintenanceWorkOrderSelectTripOrderItemSpecification : BaseSelectTripOrderItemSpecification
{
    private readonly ValidMaintenanceWorkOrderNumberSpecification orderNumSpec;

    public MaintenanceWorkOrderSelectTripOrderItemSpecification(ValidMaintenanceWorkOrderNumberSpecification orderNumSpec)
        : base(orderNumSpec)
    {
        this.orderNumSpec = orderNumSpec;
        TripSpecification = IoC.Resolve<ValidLocalMaintenanceWorkOrderTripSpecification>();
    }

    protected override ValidTripSpecification TripSpecification { get; }

    protected override ScanItemType TripScanItemType => ScanItemType.MaintenanceWorkOrderTrip;

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        if (orderNumSpec.MatchesPrefix(scanned))
        {
            return orderNumSpec.IsSatisfiedBy(scanned) && 
                ToResult(scanned, ScanItemType.MaintenanceWorkOrderNumber);
        }

        if (TripSpecification.MatchesPrefix(scanned))
        {
            return TripSpecification.IsSatisfiedBy(scanned) && 
                ToResult(scanned, TripScanItemType); 
        }

        return ToResult(scanned, ScanItemType.UnknownItem);
    }

    /// <summary>
    /// Replaces the scan's compound result with one entry holding the tag value and type. It always
    /// returns true, so the &amp;&amp; above yields the check's own result.
    /// </summary>
    private bool ToResult(ScannedItem scanned, ScanItemType scanType)
    {
        scanned.CompoundResult = new[]
        {
            new CompoundPatternResult
            {
                Value = scanned.TagValueOrDefault(),
                Type = scanType
            }
        };

        return true;
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return LocalizableStrings.UnknownTagTitle;
    }
}
