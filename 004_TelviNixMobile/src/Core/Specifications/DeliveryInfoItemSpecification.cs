using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// A composite specification that utilizes the following compound or composite specifications:
/// <br/><br/>
/// 1) CompoundBarcodePatternValidationSpecification <br/>
/// 2) ValidCustomerIdSpecification <br/>
/// 3) ValidDeliveryOrderNumberSpecification <br/>
/// 4) ValidTruckStringSpecification <br/>
/// 5) ValidTripSpecification
/// </summary>
public class DeliveryInfoItemSpecification : BaseValidScanSpecification
{
    private readonly CompoundBarcodePatternValidationSpecification compoundSpecification;
    private readonly ValidCustomerIdSpecification customerIdSpec;
    private readonly ValidDeliveryOrderNumberSpecification orderNumSpec;
    private readonly ValidTruckStringSpecification truckStrSpec;
    private readonly ValidTripSpecification tripSpec;
    private readonly DeviceConfig deviceConfig;

    /// <summary>
    /// Set to "true" to check if scanned item is a delivery order number. 
    /// </summary>
    public bool ShouldValidateOrderNumber {private get; set; } = true;

    /// <summary>
    /// Instantiating an instance of DeliveryInfoItemSpecification will internally 
    /// will instantiate the objects listed in the summary.
    /// </summary>
    public DeliveryInfoItemSpecification(IDeviceConfigManager deviceConfigManager
                                        , CompoundBarcodePatternValidationSpecification compoundSpecification
                                        , ValidCustomerIdSpecification customerIdSpec
                                        , ValidDeliveryOrderNumberSpecification orderNumSpec
                                        , ValidTruckStringSpecification truckStrSpec
                                        , ValidTripSpecification tripSpec)
    {
        this.compoundSpecification = compoundSpecification;
        this.customerIdSpec = customerIdSpec;
        this.orderNumSpec = orderNumSpec;
        this.truckStrSpec = truckStrSpec;
        this.tripSpec = tripSpec;
        deviceConfig = deviceConfigManager.Current;
        // The injected customer spec is switched to delivery mode here, which changes that shared
        // instance for any other holder of it.
        this.customerIdSpec.IsForDelivery = true;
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
    /// 2) ValidCustomerIdSpecification <br/>
    /// 3) ValidDeliveryOrderNumberSpecification <br/>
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

        // A compound match wins over every prefix check below, so a value that fits a configured
        // compound pattern is never treated as a customer, order, truck or trip.
        if (compoundSpecification.IsSatisfiedBy(validCompoundPattern))
        {
            // Matches from the compound specification replace any earlier result on the scanned
            // item; callers read the parsed parts from CompoundResult.
            scanned.CompoundResult = compoundSpecification.Matches;
            return true;
        }

        // Order matters: the first prefix that matches decides the type, and a failed check then
        // returns false without trying the later specifications.
        if (customerIdSpec.MatchesPrefix(scanned))
        {
            return
                customerIdSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.CustomerIdForDelivery);
        }

        // Order numbers are checked by default; truck and trip checks run only when their flags
        // are set, since those properties default to false.
        if (ShouldValidateOrderNumber && orderNumSpec.MatchesPrefix(scanned))
        {
            return
                orderNumSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.OrderNumber);
        }

        if (ShouldValidateTruck && truckStrSpec.MatchesPrefix(scanned))
        {
            return
                truckStrSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.TruckLocationStr);
        }

        if(ShouldValidateTrip && tripSpec.MatchesPrefix(scanned))
        {
            return
                tripSpec.IsSatisfiedBy(scanned)
                && ToResult(scanned, ScanItemType.Trip);
        }

        // Anything matching no prefix is still accepted, tagged as UnknownItem, so this method
        // returns false only when a matched prefix fails its own check.
        return ToResult(scanned, ScanItemType.UnknownItem);
    }

    //ScannedItem to CompoundPatternResult for delivery transfer info item flow 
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
