/*
 * Turns a barcode or tag scan into delivery details on a delivery-info controller: customer, order
 * number and, when the controller supports them, truck and trip. ParseScan first applies every
 * result whose type is already known, then handles an unknown item by testing a clone of the scan
 * against each validation spec. With no matching spec it shows an error, with one it applies that
 * type directly, and with several it shows a menu. The specs are injected once, and AllowTripScans
 * gates trip handling in both stages.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Actions.Delivery
{
    public class DeliveryInfoScanHandler
    {
        private readonly ValidDeliveryOrderNumberSpecification deliveryOrderNumberSpec;
        private readonly ValidCustomerIdSpecification customerIdSpec;
        private readonly ValidTruckStringSpecification truckStringSpec;
        private readonly ValidTripSpecification tripSpecification;

        public DeliveryInfoScanHandler(
            ValidDeliveryOrderNumberSpecification deliveryOrderNumberSpec,
            ValidCustomerIdSpecification customerIdSpec,
            ValidTruckStringSpecification truckStringSpec,
            ValidTripSpecification tripSpecification)
        {
            this.deliveryOrderNumberSpec = deliveryOrderNumberSpec;
            this.customerIdSpec = customerIdSpec;
            this.truckStringSpec = truckStringSpec;
            this.tripSpecification = tripSpecification;

            // The flag is set on the injected spec object itself, before any scan, so every
            // IsSatisfiedBy call in ParseScan checks customer IDs in delivery mode.
            this.customerIdSpec.IsForDelivery = true;
        }

        /// <summary>
        /// Defaults to false, so trip results and trip candidates are ignored until a caller turns
        /// this on.
        /// </summary>
        public bool AllowTripScans { get; set; }

        /// <summary>
        /// Known result types are applied and counted first; the unknown-item stage runs only when
        /// the results include an UnknownItem entry.
        /// </summary>
        public async Task ParseScan(
            ScannedItem scannedItem,
            IDeliveryInfoController controller,
            ScanItemType[] itemTypes)
        {
            if (itemTypes.Length == 1)
            {
                // With a single allowed type the whole tag value is taken as that type, replacing
                // any existing compound result. For example, itemTypes = [OrderNumber] yields one
                // OrderNumber result, so the order-number branch resolves it and the unknown-item
                // stage is skipped.
                scannedItem.CompoundResult = [
                    new CompoundPatternResult
                    {
                        Type = itemTypes.Single(),
                        Value = scannedItem.TagValueOrDefault()
                    }
                ];
            }

            var anyScansResolved = false;
            var result = scannedItem.CompoundResult.ToArray();

            // SingleOrDefault throws if the results hold two entries of the same type. A type that
            // itemTypes does not support is skipped even when present.
            var customerIdResult = itemTypes.SupportsCustomerForDelivery() ? result.SingleOrDefault(r => r.Type == ScanItemType.CustomerIdForDelivery) : null;
            if (customerIdResult != null)
            {
                // This is the only setter that is awaited. The order-number, truck and trip
                // setters are called synchronously.
                await controller.SetHolderFromScan(customerIdResult.Value);
                anyScansResolved = true;
            }

            var orderNumberResult = itemTypes.SupportsOrderNumber() ? result.SingleOrDefault(r => r.Type == ScanItemType.OrderNumber) : null;
            if (orderNumberResult != null)
            {
                controller.SetOrderNumberFromScan(orderNumberResult.Value);
                anyScansResolved = true;
            }

            // Truck results count only when the controller also implements the truck interface.
            // Otherwise they are dropped and do not set anyScansResolved.
            var controllerWithTruck = controller as IDeliveryInfoWithTruckController;
            if (controllerWithTruck != null)
            {
                var truckStringResult = itemTypes.SupportsTruck() ? result.SingleOrDefault(r => r.Type == ScanItemType.TruckLocationStr) : null;
                if (truckStringResult != null)
                {
                    controllerWithTruck.SetTruckFromScan(truckStringResult.Value);
                    anyScansResolved = true;
                }
            }

            var controllerWithTrip = controller as IDeliveryInfoWithTripController;
            if (AllowTripScans && controllerWithTrip != null)
            {
                var tripResult = itemTypes.SupportsTrip() ? result.SingleOrDefault(r => r.Type == ScanItemType.Trip) : null;
                if (tripResult != null)
                {
                    controllerWithTrip.SetTripFromScan(tripResult.Value);
                    anyScansResolved = true;
                }
            }

            // With no unknown item the method stops here. ShowNotification gets false when nothing
            // was applied, e.g. when every result had an unsupported type.
            if (result?.SingleOrDefault(r => r.Type == ScanItemType.UnknownItem) == null)
            {
                controller.ShowNotification(anyScansResolved);
                return;
            }

            var unknownTagOptions = new List<ScanItemType>();
            var menuOptions = new List<MenuOption>();

            //NOTE if we call any of these methods, they will clear the ScannedItem
            var customerScannedItem = ScannedItem.Clone(scannedItem);
            // Each spec is tested against its own clone, and the menu callbacks read the tag value
            // from that same clone later.
            var orderNumberScannedItem = ScannedItem.Clone(scannedItem);
            var truckStringScannedItem = ScannedItem.Clone(scannedItem);
            var tripScannedItem = ScannedItem.Clone(scannedItem);

            // Candidates are added in a fixed order, so menu entries always appear as customer,
            // order number, truck, trip. Each needs the type allowed, the spec satisfied, and for
            // truck and trip the matching controller interface.
            if (itemTypes.SupportsCustomerForDelivery() && customerIdSpec.IsSatisfiedBy(customerScannedItem))
            {
                unknownTagOptions.Add(ScanItemType.CustomerIdForDelivery);
                menuOptions.Add(new MenuOption(LocalizableStrings.LabelCustomer, async () =>
                {
                    await controller.SetHolderFromScan(customerScannedItem.TagValueOrDefault());
                    controller.ShowNotification(true);
                }));
            }

            if (itemTypes.SupportsOrderNumber() && deliveryOrderNumberSpec.IsSatisfiedBy(orderNumberScannedItem))
            {
                unknownTagOptions.Add(ScanItemType.OrderNumber);
                menuOptions.Add(new MenuOption(LocalizableStrings.LabelDeliveryNumber, () =>
                {
                    controller.SetOrderNumberFromScan(orderNumberScannedItem.TagValueOrDefault());
                    controller.ShowNotification(true);
                }));
            }

            if (controllerWithTruck != null && itemTypes.SupportsTruck() && truckStringSpec.IsSatisfiedBy(truckStringScannedItem))
            {
                unknownTagOptions.Add(ScanItemType.TruckLocationStr);
                menuOptions.Add(new MenuOption(LocalizableStrings.LabelTruck, () =>
                {
                    controllerWithTruck.SetTruckFromScan(truckStringScannedItem.TagValueOrDefault());
                    controller.ShowNotification(true);
                }));
            }

            if (AllowTripScans && controllerWithTrip != null && itemTypes.SupportsTrip() && tripSpecification.IsSatisfiedBy(tripScannedItem))
            {
                unknownTagOptions.Add(ScanItemType.Trip);
                menuOptions.Add(new MenuOption(LocalizableStrings.LabelTrip, () =>
                {
                    controllerWithTrip.SetTripFromScan(tripScannedItem.TagValueOrDefault());
                    controller.ShowNotification(true);
                }));
            }

            // No spec accepted the tag, so the error message is chosen from the allowed types.
            // GetUnknownTagMessage throws for combinations it does not list.
            if (unknownTagOptions.None())
            {
                var tagMessage = GetUnknownTagMessage(itemTypes);
                await controller.ShowUnknownTagErrorMessage(tagMessage);
                return;
            }

            // Exactly one candidate is applied at once, without asking the user.
            if (unknownTagOptions.HasSingleItem())
            {
                switch (unknownTagOptions.Single())
                {
                    case ScanItemType.CustomerIdForDelivery:
                        await controller.SetHolderFromScan(customerScannedItem.TagValueOrDefault());
                        break;
                    case ScanItemType.OrderNumber:
                        controller.SetOrderNumberFromScan(orderNumberScannedItem.TagValueOrDefault());
                        break;
                    case ScanItemType.TruckLocationStr:
                        // The truck candidate is added only when controllerWithTruck is non-null,
                        // so this call always reaches it.
                        controllerWithTruck?.SetTruckFromScan(truckStringScannedItem.TagValueOrDefault());
                        break;
                    case ScanItemType.Trip:
                        if (AllowTripScans)
                        {
                            controllerWithTrip?.SetTripFromScan(tripScannedItem.TagValueOrDefault());
                        }
                        break;
                }
                controller.ShowNotification(true);
            }
            else
            {
                // Two or more candidates open a menu. The option the user picks applies its value
                // and shows a positive notification.
                controller.ShowMenu(LocalizableStrings.TagTypeTitle, menuOptions);
            }
        }

        /// <summary>
        /// Returns the appropriate message for the scanned tag based on the itemTypes given.
        /// The possible messages are usually 'Customer', and a combination of one or more of the following: Delivery Number, Truck, Trip.
        /// </summary>
        private string GetUnknownTagMessage(ScanItemType[] itemTypes)
        {
            var having = itemTypes;
            string tagMessage;

            // Checks run top to bottom and the first ContainsExact match picks the message. Every
            // listed combination includes CustomerIdForDelivery. If none matches,
            // ArgumentOutOfRangeException is thrown, and ParseScan does not catch it.
            if (having.ContainsExact(ScanItemType.CustomerIdForDelivery))
                tagMessage = LocalizableStrings.InvalidUnknownCustomerMessage;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber))
                tagMessage = LocalizableStrings.UnknownDeliveryInfoTag;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr))
                tagMessage = LocalizableStrings.UnknownDeliveryInfoTagWithTruck;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr))
                tagMessage = LocalizableStrings.UnknownCustomerOrTruck;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.Trip))
                tagMessage = LocalizableStrings.UnknownCustomerOrTrip;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.Trip))
                tagMessage = LocalizableStrings.UnknownCustomerDeliveryNumberTrip;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip))
                tagMessage = LocalizableStrings.UnknownCustomerDeliveryNumberTruckTrip;
            else if (having.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr, ScanItemType.Trip))
                tagMessage = LocalizableStrings.UnknownCustomerTruckTrip;
            else
                throw new ArgumentOutOfRangeException(nameof(itemTypes));

            return tagMessage;
        }
    }
}
