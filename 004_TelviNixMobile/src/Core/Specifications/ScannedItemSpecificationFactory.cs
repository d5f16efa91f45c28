/*
 * Maps requested scan item types to a configured validation specification resolved from the IoC
 * container. The public params overload sends a single type to the private switch. Larger sets are
 * matched against a fixed list of combos by set equality, so order and repeats in the request do
 * not matter, and an unrecognised set throws ArgumentException. Several branches read ambient
 * state from AppData, either the current action's rack or the secondary workflow's view, so the
 * result depends on when it is called. The third overload only redirects product-code requests to
 * hard-good or service specifications based on the search type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ScannedItemSpecificationFactory : IScannedItemSpecificationFactory
    {
        /// <summary>
        /// Every combo checked below is a distinct set, so at most one branch can match and the
        /// order of the checks does not change the outcome.
        /// </summary>
        public IScannedItemSpecification SpecificationFor(params ScanItemType[] types)
        {
            // The check uses array length, not distinct count. An array repeating one type, such
            // as {Rack, Rack}, skips the switch and falls to the combo checks, where it matches
            // nothing and throws. An empty array also ends in the ArgumentException, and a null
            // array throws NullReferenceException here.
            if (types.Length == 1)
            {
                return SpecificationFor(types[0]);
            }

            // In the delivery customer combos the customer ID is always in the set, and the other
            // members turn on the order-number, truck and trip checks on one
            // DeliveryInfoItemSpecification. For example, {CustomerIdForDelivery,
            // TruckLocationStr, Trip} sets order number off and truck and trip on. A flag a branch
            // does not assign keeps whatever value the resolved instance already holds.
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = true;
                orderSpec.ShouldValidateTruck = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = false;
                orderSpec.ShouldValidateTruck = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = false;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.TruckLocationStr, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = false;
                orderSpec.ShouldValidateTruck = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForDelivery, ScanItemType.OrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<DeliveryInfoItemSpecification>();
                orderSpec.ShouldValidateOrderNumber = true;
                orderSpec.ShouldValidateTruck = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }

            // The maintenance combos mirror the delivery ones, with the maintenance work order
            // number in place of the order number and MaintenanceInfoItemSpecification carrying
            // the flags.
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = true;
                orderSpec.ShouldValidateTruck = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = false;
                orderSpec.ShouldValidateTruck = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = false;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.TruckLocationStr, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = false;
                orderSpec.ShouldValidateTruck = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }
            if (types.ContainsExact(ScanItemType.CustomerIdForMaintenance, ScanItemType.MaintenanceWorkOrderNumber, ScanItemType.TruckLocationStr, ScanItemType.Trip))
            {
                var orderSpec = IoC.Resolve<MaintenanceInfoItemSpecification>();
                orderSpec.ShouldValidateMaintenanceWorkOrderNumber = true;
                orderSpec.ShouldValidateTruck = true;
                orderSpec.ShouldValidateTrip = true;
                return orderSpec;
            }

            // In the trip-plus-number pairs the trip type decides the class: {OrderTrip,
            // OrderNumber}, {MaintenanceWorkOrderTrip, MaintenanceWorkOrderNumber} and {Trip,
            // OrderNumber} each resolve a different specification. OrderTrip with DeliveryNumber
            // resolves yet another.
            if (types.ContainsExact(ScanItemType.OrderTrip, ScanItemType.OrderNumber))
            {
                return IoC.Resolve<DeliverySelectTripOrderItemSpecification>();
            }

            if (types.ContainsExact(ScanItemType.MaintenanceWorkOrderTrip, ScanItemType.MaintenanceWorkOrderNumber))
            {
                return IoC.Resolve<MaintenanceWorkOrderSelectTripOrderItemSpecification>();
            }

            if (types.ContainsExact(ScanItemType.Trip, ScanItemType.OrderNumber))
            {
                return IoC.Resolve<BranchTransferSelectTripOrderItemSpecification>();
            }

            if (types.ContainsExact(ScanItemType.OrderTrip, ScanItemType.DeliveryNumber))
            {
                return IoC.Resolve<SelectOrderItemSpecification>();
            }

            // Rack combos take the rack ID from the current action treated as a FillAction, and a
            // rack-less action leaves RackId null through the null-conditional. Adding Pressure to
            // the set is the only difference from the next branch, and it turns pressure
            // validation on.
            if (types.ContainsExact(ScanItemType.Rack, ScanItemType.AssetFamiliesForRack))
            {
                var specification = IoC.Resolve<RackInfoItemSpecification>();
                specification.ShouldValidatePressure = false;
                specification.RackId = AppData.CurrentAction.CastAs<FillAction>().Rack?.Id;
                return specification;
            }

            if (types.ContainsExact(ScanItemType.Rack, ScanItemType.AssetFamiliesForRack, ScanItemType.Pressure))
            {
                var specification = IoC.Resolve<RackInfoItemSpecification>();
                specification.ShouldValidatePressure = true;
                specification.RackId = AppData.CurrentAction.CastAs<FillAction>().Rack?.Id;
                return specification;
            }

            // This branch is reached only when this single type is repeated, because a one-element
            // array goes to the switch. It returns the same class the switch returns for this
            // type.
            if (types.ContainsExact(ScanItemType.LotNumberNextProductCodeForSort))
            {
                return IoC.Resolve<ValidLotNumberNextProductCodeSpecificationForSort>();
            }

            // This branch is also reached only with a repeated ProductCodeWithLotCompound. Unlike
            // the switch case for this type, it does not test for a maintenance work order action
            // and always builds the general product-code-with-lot specification.
            if (types.ContainsExact(ScanItemType.ProductCodeWithLotCompound))
            {
                var twoPartSpecification = IoC.Resolve<ValidProductCodeWithLotSpecification>();
                var productCodeSpec = IoC.Resolve<ValidProductCodeSpecification>();
                twoPartSpecification.ProductSearchType = ProductSearchTypes.ActiveProductCodes;
                twoPartSpecification.ProductCodeSpec = productCodeSpec;
                // The hard-good sub-specification is attached only in these three views. With no
                // secondary workflow each comparison is against null and fails, so
                // HardGoodProductCodeSpec is left as resolved.
                if (AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectOrderItemDetails || AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectAmendItemDetails || AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectProductForLoad)
                {
                    twoPartSpecification.HardGoodProductCodeSpec = IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                }

                return twoPartSpecification;
            }

            // A lot number paired with a lot-from-compound is served by the compound specification
            // alone. It is wired with lot number, product code and hard-good product code
            // sub-specifications, the same graph the switch builds for LotNumberFromCompound.
            if (types.ContainsExact(ScanItemType.LotNumber, ScanItemType.LotNumberFromCompound))
            {
                var lotNumberFromCompound = IoC.Resolve<LotNumberFromCompoundSpecification>();
                lotNumberFromCompound.LotNumberSpecification = IoC.Resolve<ValidLotNumberSpecification>();
                lotNumberFromCompound.ProductCodeSpecification = IoC.Resolve<ValidProductCodeSpecification>();
                lotNumberFromCompound.HardGoodProductCodeSpecification = IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                return lotNumberFromCompound;
            }

            // For an unknown set the type names are joined into the message. For example, {Rack,
            // Pressure} throws "Invalid ScanItemType combo Rack,Pressure".
            var itemTypes = string.Join(",", types.Select(t => t.ToString()));
            throw new ArgumentException($"Invalid ScanItemType combo {itemTypes}", nameof(types));
        }

        /// <summary>
        /// Most single-type cases resolve a class directly. The rest configure the resolved
        /// instance before returning it, for example by narrowing location types, setting the
        /// product search type or filling in the rack.
        /// </summary>
        private IScannedItemSpecification SpecificationFor(ScanItemType type)
        {
            switch(type)
            {
                case ScanItemType.Any:
                case ScanItemType.Description:
                case ScanItemType.Item:
                    return IoC.Resolve<AnyScanStringSpecification>();
                case ScanItemType.LocationStr:
                    return IoC.Resolve<ValidLocationStringSpecification>();
                // Branch and branch-or-truck strings reuse the plain location specification
                // narrowed by LimitToLocationTypes. Plain LocationStr leaves that property as
                // resolved.
                case ScanItemType.BranchLocationStr:
                    var branchLocationSpec = IoC.Resolve<ValidLocationStringSpecification>();
                    branchLocationSpec.LimitToLocationTypes = new[] {Models.LocationType.Branch};
                    return branchLocationSpec;
                case ScanItemType.BranchOrTruckLocationStr:
                    var branchOrTruckLocationSpec = IoC.Resolve<ValidLocationStringSpecification>();
                    branchOrTruckLocationSpec.LimitToLocationTypes = new[] {Models.LocationType.Branch, Models.LocationType.Truck};
                    return branchOrTruckLocationSpec;
                case ScanItemType.TruckLocationStr:
                    return IoC.Resolve<ValidTruckStringSpecification>();
                // Delivery and non-delivery customer IDs resolve the same class and differ only in
                // IsForDelivery being set here. Maintenance uses its own class.
                case ScanItemType.CustomerIdForDelivery:
                    var customerSpec = IoC.Resolve<ValidCustomerIdSpecification>();
                    customerSpec.IsForDelivery = true;
                    return customerSpec;
                case ScanItemType.CustomerIdForMaintenance:
                    return IoC.Resolve<ValidCustomerIdSpecificationForMaintenanceWorkOrder>();
                case ScanItemType.CustomerIdForNonDelivery:
                    return IoC.Resolve<ValidCustomerIdSpecification>();
                case ScanItemType.FotCustomerId:
                    return IoC.Resolve<ValidFotCustomerIdSpecification>();
                case ScanItemType.OrderNumber:
                    return IoC.Resolve<ValidDeliveryOrderNumberSpecification>();
                case ScanItemType.MaintenanceWorkOrderNumber:
                    return IoC.Resolve<ValidMaintenanceWorkOrderNumberSpecification>();
                case ScanItemType.ProductCode:
                    var productCodeSpec = IoC.Resolve<ValidProductCodeSpecification>();
                    productCodeSpec.ProductSearchType = ProductSearchTypes.ActiveProductCodes;
                    return productCodeSpec;
                case ScanItemType.ServiceProductCode:
                    return IoC.Resolve<ValidServiceProductCodeSpecification>();
                case ScanItemType.HardGood:
                    return IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                // Container codes widen the search to ActiveProductCodes | ContainerProductCodes,
                // while plain ProductCode searches only active codes.
                case ScanItemType.ContainerProductCode:
                    var containerSpec = IoC.Resolve<ValidProductCodeSpecification>();
                    containerSpec.ProductSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.ContainerProductCodes;
                    return containerSpec;
                case ScanItemType.Tag:
                    return IoC.Resolve<ValidScannedItemTagSpecification>();
                case ScanItemType.SerialNumber:
                    return IoC.Resolve<ValidSerialNumberSpecification>();
                case ScanItemType.Ownership:
                    return IoC.Resolve<ValidOwnershipSpecification>();
                case ScanItemType.DynamicFormField:
                    return IoC.Resolve<ValidDynamicFormFieldSpecification>();
                case ScanItemType.Date:
                    return IoC.Resolve<ValidScannedDateSpecification>();
                case ScanItemType.WeekYear:
                    return IoC.Resolve<ValidScannedWeekYearSpecification>();
                case ScanItemType.MonthYear:
                    return IoC.Resolve<ValidScannedMonthYearSpecification>();
                case ScanItemType.LotNumber:
                    return IoC.Resolve<ValidLotNumberSpecification>();
                case ScanItemType.Trip:
                    return IoC.Resolve<ValidTripSpecification>();
                case ScanItemType.OrderTrip:
                    return IoC.Resolve<ValidOrderTripSpecification>();
                case ScanItemType.MaintenanceWorkOrderTrip:
                    return IoC.Resolve<ValidLocalMaintenanceWorkOrderTripSpecification>();
                case ScanItemType.OrderOrAdHocTrip:
                    return IoC.Resolve<ValidOrderOrAdHocTripSpecification>();
                case ScanItemType.Printer:
                    return IoC.Resolve<ValidBluetoothAddressSpecification>();
                case ScanItemType.AssetFamily:
                    return IoC.Resolve<ValidAssetFamilySpecification>();
                // RackId comes from the current action viewed as a FillAction. With no rack on
                // that action the value is null, and the asset-family-by-rack specification then
                // rejects every scan.
                case ScanItemType.AssetFamiliesForRack:
                    var familySpecification = IoC.Resolve<ValidAssetFamilyByRackSpecification>();
                    familySpecification.RackId = AppData.CurrentAction.CastAs<FillAction>().Rack?.Id;
                    return familySpecification;
                case ScanItemType.AssetFamilyCollection:
                    return IoC.Resolve<ValidAssetFamilyCollectionSpecification>();
                case ScanItemType.Rack:
                    return IoC.Resolve<ValidRackSpecification>();
                case ScanItemType.Pressure:
                    return IoC.Resolve<ValidPressureSpecification>();
                case ScanItemType.LotNumberNextProductCodeForSort:
                    return IoC.Resolve<ValidLotNumberNextProductCodeSpecificationForSort>();
                case ScanItemType.ProductCodeWithLotCompound:
                    BaseValidProductCodeWithLotSpecification productCodeWLotCompount;
                    // Under a maintenance work order action, the maintenance variant gets
                    // ProductCodeSpec cleared and only a hard-good sub-specification. Otherwise,
                    // the general variant gets an active product code specification, plus the
                    // hard-good one only in the three views tested below.
                    if (AppData.CurrentAction is MaintenanceWorkOrderAction)
                    {
                        productCodeWLotCompount = IoC.Resolve<ValidProductCodeWithLotForMaintenanceSpecification>();
                        productCodeWLotCompount.ProductCodeSpec = null;
                        productCodeWLotCompount.HardGoodProductCodeSpec = IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                    }
                    else
                    {
                        productCodeWLotCompount = IoC.Resolve<ValidProductCodeWithLotSpecification>();
                        var productCodeSpecif = IoC.Resolve<ValidProductCodeSpecification>();
                        productCodeWLotCompount.ProductSearchType = ProductSearchTypes.ActiveProductCodes;
                        productCodeWLotCompount.ProductCodeSpec = productCodeSpecif;
                        if (AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectOrderItemDetails || AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectAmendItemDetails || AppData.CurrentSecondaryWorkflow?.CurrentView == Infrastructure.Interfaces.MobileViews.SelectProductForLoad)
                        {
                            productCodeWLotCompount.HardGoodProductCodeSpec = IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                        }
                    }

                    return productCodeWLotCompount;
                case ScanItemType.LotNumberFromCompound:
                    var lotNumberFromCompound = IoC.Resolve<LotNumberFromCompoundSpecification>();
                    lotNumberFromCompound.LotNumberSpecification = IoC.Resolve<ValidLotNumberSpecification>();
                    lotNumberFromCompound.ProductCodeSpecification = IoC.Resolve<ValidProductCodeSpecification>();
                    lotNumberFromCompound.HardGoodProductCodeSpecification = IoC.Resolve<ValidHardGoodProductCodeSpecification>();
                    return lotNumberFromCompound;
                case ScanItemType.CommonCarrier:
                    return IoC.Resolve<CommonCarrierSpecification>();
                case ScanItemType.BranchLocationOrHolder:
                    // This is the one case that hands the container an argument dictionary,
                    // setting limitToBranchLocations to true.
                    return IoC.Resolve<ValidLocationOrHolderStringSpecification>(new Dictionary<string,object>{
                        {"limitToBranchLocations", true},
                    });
                default:
                    // Unmapped values, including out-of-range casts, throw with the numeric value
                    // rather than a name, for example "Invalid ScanItemType 999".
                    throw new ArgumentException($"Invalid ScanItemType {(int)type}", nameof(type));
            }
        }

        /// <summary>
        /// Only ProductCode is redirected, and only when the search type equals HardGoods or
        /// ServiceProductCodes exactly. A null search type, or a combined flags value such as
        /// HardGoods | ActiveProductCodes, falls through to the plain ProductCode mapping.
        /// </summary>
        public IScannedItemSpecification SpecificationFor(ProductSearchTypes? productSearchType, ScanItemType scanItemType)
        {
            if (scanItemType == ScanItemType.ProductCode && productSearchType == ProductSearchTypes.HardGoods)
            {
                return SpecificationFor(ScanItemType.HardGood);
            }
            if (scanItemType == ScanItemType.ProductCode && productSearchType == ProductSearchTypes.ServiceProductCodes)
            {
                return SpecificationFor(ScanItemType.ServiceProductCode);
            }

            return SpecificationFor(scanItemType);
        }
    }
}
