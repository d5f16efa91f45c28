/*
 * Routes a barcode scan on a maintenance work order screen to the matching controller setter:
 * customer, work order number, truck or trip. ParseScan first applies every recognised entry in
 * the scan's compound result. If the scan also holds an entry of unknown type, it runs each
 * injected specification against its own clone of the scan. With no match it shows an error text
 * picked by GetUnknownTagMessage; with exactly one match it applies it directly; with several
 * matches it offers a menu. AllowTripScans gates trip handling in both passes and is read on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Actions.MaintenanceWorkOrder;

/// <summary>
/// Holds only the four specifications and the trip flag, so one instance can serve repeated scans
/// as long as AllowTripScans is set before ParseScan runs.
/// </summary>
public class MaintenanceInfoScanHandler
{
    private readonly ValidMaintenanceWorkOrderNumberSpecification workOrderNumberSpec;
    private readonly ValidCustomerIdSpecificationForMaintenanceWorkOrder customerIdSpec;
    private readonly ValidTruckStringSpecification truckStringSpec;
    private readonly ValidTripSpecification tripSpecification;
    /// <summary>
    /// When false, trip entries in the compound result are ignored and the trip specification is
    /// never consulted, even if itemTypes supports trips.
    /// </summary>
    public bool AllowTripScans { get; set; }

    public MaintenanceInfoScanHandler(ValidMaintenanceWorkOrderNumberSpecification workOrderNumberSpec, ValidCustomerIdSpecificationForMaintenanceWorkOrder customerIdSpec, ValidTruckStringSpecification truckStringSpec, ValidTripSpecification tripSpecification)
    {
        this.workOrderNumberSpec = workOrderNumberSpec;
        this.customerIdSpec = customerIdSpec;
        this.truckStringSpec = truckStringSpec;
        this.tripSpecification = tripSpecification;
    }

    public async Task ParseScan(ScannedItem scannedItem, IMaintenanceInfoController controller, ScanItemType[] itemTypes)
    {
        // With exactly one allowed type, any existing compound result is replaced by a single
        // entry of that type holding the tag value. For example, itemTypes [TruckLocationStr]
        // turns any scan into a truck value, so the unknown-item branch below is never reached for
        // it.
        if (itemTypes.Length == 1)
        {
            scannedItem.CompoundResult = new[]
            {
                new CompoundPatternResult
                {
                    Type = itemTypes.Single(),
                    Value = scannedItem.TagValueOrDefault()
                }
            };
        }

        var handled = false;
        // SingleOrDefault below throws InvalidOperationException if this array holds more than one
        // entry of the type being looked up.
        var result = scannedItem.CompoundResult.ToArray();

        // Each recognised entry is applied independently, so one compound scan can set customer,
        // work order number, truck and trip together; handled records whether any of them applied.
        var customerId = itemTypes.SupportsCustomerForMaintenance()
            ? result.SingleOrDefault(r => r.Type == ScanItemType.CustomerIdForMaintenance)
            : null;

        if (customerId != null)
        {
            // This setter is awaited, unlike the other setters, so the customer is set before the
            // remaining entries are applied.
            await controller.SetHolderFromScan(customerId.Value);
            handled = true;
        }

        // This lookup is gated by SupportsCustomerForMaintenance, not
        // SupportsMaintenanceWorkOrderNumber, so the work order entry is applied only when
        // customer scans are supported.
        var mWOrderNumber = itemTypes.SupportsCustomerForMaintenance()
            ? result.SingleOrDefault(r => r.Type == ScanItemType.MaintenanceWorkOrderNumber)
            : null;

        if (mWOrderNumber != null)
        {
            controller.SetMaintenanceWorkOrderNumberFromScan(mWOrderNumber.Value);
            handled = true;
        }

        var truckStr = itemTypes.SupportsTruck()
            ? result.SingleOrDefault(r => r.Type == ScanItemType.TruckLocationStr)
            : null;

        if (truckStr != null)
        {
            controller.SetTruckFromScan(truckStr.Value);
            handled = true;
        }

        if (AllowTripScans)
        {
            var trip = itemTypes.SupportsTrip()
                ? result.SingleOrDefault(r => r.Type == ScanItemType.Trip)
                : null;

            if (trip != null)
            {
                controller.SetTripFromScan(trip.Value);
                handled = true;
            }
        }

        // Without an unknown entry the scan is finished here. ShowNotification receives false when
        // no entry applied, for example a trip-only scan while AllowTripScans is false.
        var unknown = result?.SingleOrDefault(r => r.Type == ScanItemType.UnknownItem);
        if (unknown == null)
        {
            controller.ShowNotification(handled);
            return;
        }

        // Both an unknown customer barcode and an unknown item barcode fall into this area
        // Unknown customers are validated using the CustomerIdForMaintenance spec
        // If it satisfies that spec, we ask the user what they scanned, otherwise we use existing code to
        // call out item and move on

        var allowedResponses = new List<ScanItemType>();
        var availableActions = new List<MenuOption>();

        // Each specification check and its menu callback work on a separate object from
        // ScannedItem.Clone, and the callbacks read the tag value from that captured object when
        // the user picks an option.
        var customerScannedItem = ScannedItem.Clone(scannedItem);
        var workOrderScannedItem = ScannedItem.Clone(scannedItem);
        var truckStringScannedItem = ScannedItem.Clone(scannedItem);
        var tripScannedItem = ScannedItem.Clone(scannedItem);

        if (itemTypes.SupportsCustomerForMaintenance() &&
            customerIdSpec.IsSatisfiedBy(customerScannedItem))
        {
            allowedResponses.Add(ScanItemType.CustomerIdForMaintenance);

            availableActions.Add(new MenuOption(LocalizableStrings.LabelCustomer,
                async () =>
                    {
                        await controller.SetHolderFromScan(customerScannedItem.TagValueOrDefault());
                        controller.ShowNotification(true);
                    }));
        }

        if (itemTypes.SupportsMaintenanceWorkOrderNumber() &&
            workOrderNumberSpec.IsSatisfiedBy(workOrderScannedItem))
        {
            allowedResponses.Add(ScanItemType.MaintenanceWorkOrderNumber);

            availableActions.Add(new MenuOption(LocalizableStrings.LabelMaintenanceOrderNumber,
                () =>
                   {
                       controller.SetMaintenanceWorkOrderNumberFromScan(workOrderScannedItem.TagValueOrDefault());
                       controller.ShowNotification(true);
                   }));
        }

        if (itemTypes.SupportsTruck() &&
            truckStringSpec.IsSatisfiedBy(truckStringScannedItem))
        {
            allowedResponses.Add(ScanItemType.TruckLocationStr);

            availableActions.Add(new MenuOption(LocalizableStrings.LabelTruck,
                () =>
                    {
                        controller.SetTruckFromScan(truckStringScannedItem.TagValueOrDefault());
                        controller.ShowNotification(true);
                    }));
        }

        if (AllowTripScans &&
            itemTypes.SupportsTrip() &&
            tripSpecification.IsSatisfiedBy(tripScannedItem))
        {
            allowedResponses.Add(ScanItemType.Trip);

            availableActions.Add(new MenuOption(LocalizableStrings.LabelTrip,
                () =>
                    {
                        controller.SetTripFromScan(tripScannedItem.TagValueOrDefault());
                        controller.ShowNotification(true);
                    }));
        }

        // No specification accepted the value, so the error text depends on which item types the
        // screen allows; GetUnknownTagMessage throws for combinations it does not list.
        if (allowedResponses.None())
        {
            var unknownTagMessage = GetUnknownTagMessage(itemTypes);
            await controller.ShowUnknownTagErrorMessage(unknownTagMessage);
            return;
        }

        // This is where we determine what the item is and proceed with existing code
        if (allowedResponses.HasSingleItem())
        {
            switch (allowedResponses.Single())
            {
                case ScanItemType.CustomerIdForMaintenance:
                    await controller.SetHolderFromScan(customerScannedItem.TagValueOrDefault());
                    break;
                case ScanItemType.MaintenanceWorkOrderNumber:
                    controller.SetMaintenanceWorkOrderNumberFromScan(workOrderScannedItem.TagValueOrDefault());
                    break;
                case ScanItemType.TruckLocationStr:
                    controller.SetTruckFromScan(truckStringScannedItem.TagValueOrDefault());
                    break;
                case ScanItemType.Trip:
                    if (AllowTripScans)
                    {
                        controller.SetTripFromScan(tripScannedItem.TagValueOrDefault());
                    }

                    break;
            }

            controller.ShowNotification(true);
            return;
        }
        
        // If we have NOT returned above, this means we have multiple options to display to the user
        controller.ShowMenu(LocalizableStrings.TagTypeTitle, availableActions);
    }

    /// <summary>
    /// Arms are tested top to bottom and the first whose ContainsExact check passes supplies the
    /// message. Any itemTypes combination not listed, such as one without CustomerIdForMaintenance,
    /// throws ArgumentOutOfRangeException, which propagates out of ParseScan.
    /// </summary>
    private string GetUnknownTagMessage(ScanItemType[] itemTypes)
    {
        return itemTypes switch
        {
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance) => LocalizableStrings.InvalidUnknownCustomerMessage,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber) => LocalizableStrings.UnknownMaintenanceInfoTag,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr) => LocalizableStrings.UnknownMaintenanceInfoTagWithTruck,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr) => LocalizableStrings.UnknownCustomerOrTruck,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.Trip) => LocalizableStrings.UnknownCustomerOrTrip,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.Trip) => LocalizableStrings.UnknownCustomerMaintenanceNumberTrip,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip) => LocalizableStrings.UnknownCustomerMaintenanceNumberTruckTrip,
            var a when a.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr, ScanItemType.Trip) => LocalizableStrings.UnknownCustomerTruckTrip,
            _ => throw new ArgumentOutOfRangeException(nameof(itemTypes))
        };
    }
}
