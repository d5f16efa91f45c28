/*
 * Sends a scanned tag to the rack-info controller as a rack, an asset family or a pressure. A scan
 * already resolved to a model object is applied directly. A raw tag is tested against three
 * specifications: one match is applied at once, several matches open a menu, and no match reports
 * an unknown tag. A compound scan is read in a fixed priority: rack, then asset family, then
 * pressure, then unknown item. The asset family specification's RackId is overwritten on every
 * call, so that injected specification carries per-call state.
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

namespace TelviNix.Mobile.UI.Actions.Delivery
{
    public class RackInfoScanHandler
    {
        private readonly ValidRackSpecification validRackSpecification;
        private readonly ValidAssetFamilyByRackSpecification validAssetFamilyByRackSpecification;
        private readonly ValidPressureSpecification validPressureSpecification;

        public RackInfoScanHandler(ValidRackSpecification validRackSpecification, ValidAssetFamilyByRackSpecification validAssetFamilyByRackSpecification, ValidPressureSpecification validPressureSpecification)
        {
            this.validRackSpecification = validRackSpecification;
            this.validAssetFamilyByRackSpecification = validAssetFamilyByRackSpecification;
            this.validPressureSpecification = validPressureSpecification;
        }
        /// <summary>
        /// Every path either calls the controller once or returns without effect; nothing is
        /// returned to the caller.
        /// </summary>
        public async Task ParseScan(ScannedItem scannedItem, bool shouldValidatePressure, EnterRackInfoComponentController controller, int? selectedRackId)
        {
            // This is set before any IsSatisfiedBy call so the asset family test is judged against
            // the rack selected now; a null id is passed through unchanged.
            validAssetFamilyByRackSpecification.RackId = selectedRackId;

            if (scannedItem.CompoundResult is null)
            {
                // A resolved item skips the specifications. A resolved decimal is applied as a
                // pressure even when shouldValidatePressure is false.
                if (scannedItem.Item is Rack rack) 
                {
                    await controller.SetRackFromScan(rack.Id);
                    return;
                }

                if (scannedItem.Item is AssetFamily assetFamily)
                {
                    await controller.SetAssetFamilyFromScan(assetFamily.Id);
                    return;
                }

                if (scannedItem.Item is decimal pressure)
                {
                    controller.SetPressureFromScan(pressure);
                    return;
                }

                // These two lists grow in step: validItemTypes decides how many tag types matched,
                // and menuOptions holds the deferred action for each, in the same order.
                var validItemTypes = new List<ScanItemType>();
                var menuOptions = new List<MenuOption>();

                // The closures below capture this raw text and parse it only when run. A value
                // that then fails to parse makes the chosen option do nothing.
                var value = scannedItem.TagValueOrDefault();

                if (validRackSpecification.IsSatisfiedBy(scannedItem))
                {
                    validItemTypes.Add(ScanItemType.Rack);
                    menuOptions.Add(new MenuOption(LocalizableStrings.LabelRack, async () =>
                    {
                        if (int.TryParse(value, out int intValue))
                        {
                            await controller.SetRackFromScan(intValue);
                        }
                    }));
                }

                if (validAssetFamilyByRackSpecification.IsSatisfiedBy(scannedItem))
                {
                    validItemTypes.Add(ScanItemType.AssetFamiliesForRack);
                    menuOptions.Add(new MenuOption(LocalizableStrings.LabelAssetFamily, async () =>
                    {
                        if (int.TryParse(value, out int intValue))
                        {
                            await controller.SetAssetFamilyFromScan(intValue);
                        }
                    }));
                }

                // Short-circuit evaluation means the pressure specification is not consulted at
                // all when pressure validation is off.
                if (shouldValidatePressure && validPressureSpecification.IsSatisfiedBy(scannedItem))
                {
                    validItemTypes.Add(ScanItemType.Pressure);
                    menuOptions.Add(new MenuOption(LocalizableStrings.LabelPressure, () =>
                    {
                        if (value.ToNullableDecimal() is decimal pressureValue)
                        {
                            controller.SetPressureFromScan(pressureValue);
                        }
                    }));
                }

                if (!validItemTypes.Any())
                {
                    controller.NotifyUnknownTagErrorMessage();
                    return;
                }

                // With one match no menu is shown. For example, only the rack specification
                // matching "42" calls SetRackFromScan(42).
                if (validItemTypes.HasSingleItem())
                {
                    var singleType = validItemTypes.Single();
                    switch (singleType)
                    {
                        case ScanItemType.Rack:
                            if (int.TryParse(value, out int rackId))
                            {
                                await controller.SetRackFromScan(rackId);
                            }
                            break;
                        case ScanItemType.AssetFamiliesForRack:
                            if (int.TryParse(value, out int assetFamilyId))
                            {
                                await controller.SetAssetFamilyFromScan(assetFamilyId);
                            }
                            break;
                        case ScanItemType.Pressure:
                            if (shouldValidatePressure)
                            {
                                if (value.ToNullableDecimal() is decimal scannedPressure)
                                {
                                    controller.SetPressureFromScan(scannedPressure);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // Two or three matches show a menu listed in the order Rack, Asset family,
                    // Pressure. Picking one runs its captured lambda.
                    controller.ShowMenu(LocalizableStrings.TagTypeTitle, menuOptions);
                }

            }
            else
            {
                // The sequence is materialized once because it is queried up to four times below.
                var results = scannedItem.CompoundResult.ToArray();

                // SingleOrDefault expects at most one result per type. A second result of the same
                // type makes it throw InvalidOperationException.
                var rackResult = results.SingleOrDefault(r => r.Type == ScanItemType.Rack);
                // The rack wins over the other results. A rack value that fails to parse falls
                // through to the asset family check instead of stopping.
                if (rackResult != null && int.TryParse(rackResult.Value, out var rackValue))
                {
                    await controller.SetRackFromScan(rackValue);
                    return;
                }

                var assetFamiliesForRackResult = results.SingleOrDefault(r => r.Type == ScanItemType.AssetFamiliesForRack);
                if (assetFamiliesForRackResult != null && int.TryParse(assetFamiliesForRackResult.Value, out var familyId))
                {
                    await controller.SetAssetFamilyFromScan(familyId);
                    return;
                }

                // A pressure result is ignored unless validation is requested, and then only if
                // its text converts to a decimal.
                if (shouldValidatePressure)
                {
                    var pressureResult = results.SingleOrDefault(r => r.Type == ScanItemType.Pressure);
                    var value = pressureResult?.Value?.ToNullableDecimal();
    
                    if (pressureResult != null && value.HasValue)
                    {
                        controller.SetPressureFromScan(value.Value);
                        return;
                    }
                }

                // The unknown-tag error appears only for an explicit UnknownItem result. A
                // compound scan with no usable entries and none of that type ends silently.
                var unknownItemResult = results.SingleOrDefault(r => r.Type == ScanItemType.UnknownItem);
                if (unknownItemResult != null)
                {
                    controller.NotifyUnknownTagErrorMessage();
                    return;
                }
            }
        }
    }
}
