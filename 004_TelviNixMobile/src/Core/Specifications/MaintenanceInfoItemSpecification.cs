using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A composite specification that utilizes the following compound or composite specifications:
/// <br/><br/>
/// 1) CompoundBarcodePatternValidationSpecification 
/// 2) ValidCustomerIdSpecificationForMaintenanceWorkOrder
/// 3) ValidMaintenanceWorkOrderNumberSpecification
/// 4) ValidTruckStringSpecification <br/>
/// 5) ValidTripSpecification
/// </summary>
public class MaintenanceInfoItemSpecification : BaseValidScanSpecification
{
    private readonly CompoundBarcodePatternValidationSpecification compoundSpecification;
    private readonly ValidCustomerIdSpecificationForMaintenanceWorkOrder customerIdSpec;
    private readonly ValidMaintenanceWorkOrderNumberSpecification workOrderNumberSpec;
    private readonly ValidTruckStringSpecification truckStrSpec;
    private readonly ValidTripSpecification tripSpec;
    private readonly DeviceConfig deviceConfig;

    /// <summary>
    /// Set to "true" to check if scanned item is a maintenance work order. 
    /// </summary>
    public bool ShouldValidateMaintenanceWorkOrderNumber { private get; set; } = true;

    /// <summary>
    /// Instantiating an instance of MaintenanceInfoItemSpecification will internally 
    /// will instantiate the objects listed in the summary.
    /// </summary>
    public MaintenanceInfoItemSpecification(IDeviceConfigManager deviceConfigManager,
                                            CompoundBarcodePatternValidationSpecification compoundSpecification,
                                            ValidCustomerIdSpecificationForMaintenanceWorkOrder customerIdSpec,
                                            ValidMaintenanceWorkOrderNumberSpecification workOrderNumberSpec,
                                            ValidTruckStringSpecification truckStrSpec,
                                            ValidTripSpecification tripSpec)
    {
        this.compoundSpecification = compoundSpecification;
        this.customerIdSpec = customerIdSpec;
        this.workOrderNumberSpec = workOrderNumberSpec;
        this.truckStrSpec = truckStrSpec;
        this.tripSpec = tripSpec;
        deviceConfig = deviceConfigManager.Current;
    }

    /// <summary>
    /// Set to "true" to check if scanned item is a truck string. 
    /// </summary>
    public bool ShouldValidateTruck { private get; set; }

    /// <summary>
    /// Set to "true" to check if scanned item is a trip string. 
    /// </summary>
    public bool ShouldValidateTrip { private get; set; }

    /// <summary>
    /// Determines if the scanned item is satisfied by any of the specifications in the order 
    /// listed below.
    /// <br/><br/>
    /// 1) CompoundBarcodePatternValidationSpecification <br/>
    /// 2) ValidCustomerIdSpecificationForMaintenanceWorkOrder <br/>
    /// 3) ValidMaintenanceWorkOrderNumberSpecification <br/>
    /// 4) ValidTruckStringSpecification <br/>
    /// 5) ValidTripSpecification
    /// </summary>
    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var validCompoundPattern = new CompoundPatternValidation
        {
            Pattern = deviceConfig.CompoundBarcodePatterns,
            Value = scanned.TagValueOrDefault()
        };

        if (compoundSpecification.IsSatisfiedBy(validCompoundPattern))
        {
            scanned.CompoundResult = compoundSpecification.Matches;
            return true;
        }

        if (customerIdSpec.MatchesPrefix(scanned))
        {
            return customerIdSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.CustomerIdForMaintenance);
        }

        // Work order numbers are checked by default; truck and trip checks need their flags set.
        if(ShouldValidateMaintenanceWorkOrderNumber && workOrderNumberSpec.MatchesPrefix(scanned))
        {
            return workOrderNumberSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.MaintenanceWorkOrderNumber);
        }

        if (ShouldValidateTruck && truckStrSpec.MatchesPrefix(scanned))
        {
            return truckStrSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.TruckLocationStr);
        }

        if (ShouldValidateTrip && tripSpec.MatchesPrefix(scanned))
        {
            return tripSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.Trip);
        }

        // Unmatched scans are accepted as UnknownItem, so false means only a matched prefix
        // failed.
        return ToResult(scanned, ScanItemType.UnknownItem);
    }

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
