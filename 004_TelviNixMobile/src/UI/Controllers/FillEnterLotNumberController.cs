/*
 * Drives lot-number entry for a fill action: the lot is kept as a ScannedItem in the action data
 * under ActionDataType.LotNumber and bound to the view through an Input whose callback writes back
 * there and revalidates. Initialize may pre-fill a lot generated from the device's default lot
 * format, then builds that input; the modal scan view and hardware scans set its value, while
 * ValidateLotNumber only checks typed text for warnings. Whether a lot is required comes from the
 * specification and the current product code, and it drives the required indicator, CanContinue
 * and the warnings from ValidateNext and ValidateLotNumber.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class FillEnterLotNumberController : BaseActionController<IFillEnterLotNumberAdapter, FillAction, FillEnterLotNumberController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly ValidLotNumberSpecification lotNumberSpec;
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Null until Initialize builds it; both scan handlers assign through it, so they depend on
        /// Initialize having run.
        /// </summary>
        private Input<ScannedItem> lotNumberInput;

        public FillEnterLotNumberController(IFillEnterLotNumberAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            lotNumberSpec = IoC.Resolve<ValidLotNumberSpecification>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override void Initialize()
        {
            Adapter.AcceptHardwareScans = HardwareScanAcceptance.WhenPreferred;
           
            base.Initialize();

            Adapter.ScanLotNumber = ScanLotNumber;
            Adapter.ValidateLotNumber = ValidateLotNumber;
            Adapter.ShowRequiredIndicator = IsRequired();
            
            // Generation must run before the Input is built so that a generated lot becomes the
            // input's starting value.
            GenerateLotNumber();

            // The change callback stores each new value in the action data first, then recomputes
            // CanContinue from that stored value.
            lotNumberInput = new Input<ScannedItem>(Action.GetActionData<ScannedItem>(ActionDataType.LotNumber), s =>
            {
                Action.SetActionData(ActionDataType.LotNumber, s);

                Validate();
            });
            
            Adapter.LotNumber = lotNumberInput;
            Validate();
        }
        private void GenerateLotNumber()
        {
            // No pre-fill happens without a configured format, and a lot already in the action
            // data, such as one restored there, is never replaced.
            if(deviceConfig.DefaultLotFormat_v2.DoesNotHaveValue())
            {
                return;
            }

            if(Action.GetActionData<ScannedItem>(ActionDataType.LotNumber) != null)
            {
                return;
            }

            var generatedValue = IoC.Resolve<DefaultValueFactory>().Generate(deviceConfig.DefaultLotFormat_v2);
            // The generated value is tagged with the Scanned entry method, the same as a scan
            // result.
            var scannedItem = new ScannedItem()
            {
                Tag = new Tag()
                {
                    EntryMethod = EntryMethod.Scanned,
                    Value = generatedValue,
                }
            };
            Action.SetActionData(ActionDataType.LotNumber, scannedItem);
        }
        private async Task ScanLotNumber()
        {
            var option = new ScanItemsOptions()
            {
                Title = LocalizableStrings.ViewTitleScanLotNumber,
                ItemType = ScanItemType.LotNumber
            };

            var result = await navigationProvider.ShowModalAsync<System.Collections.Generic.List<ScannedItem>>(Adapter, MobileViews.ScanItems, option);

            // A result counts only when its first item has a non-empty tag value; otherwise the
            // current lot is kept.
            if (result.HasItems() && result[0].TagValueOrDefault().HasValue())
            {
                lotNumberInput.Value = result[0];
            }
        }

        protected override async Task HardwareScanReceived(string value)
        {
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.LotNumber);
            var scannedItem = ScannedItem.FromHardwareScan(value);
            // Unlike the modal scan, a hardware scan is accepted on the LotNumber specification
            // alone, with no separate empty-value check.
            if (specification.IsSatisfiedBy(scannedItem))
            {
                lotNumberInput.Value = scannedItem;
                NotifyUser(true);
            }
            else
            {
                // Uses the specification's message, falling back to the invalid-lot text when that
                // is null.
                Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidLotNumberErrorMessage);
                NotifyUser(false);
                await Task.FromResult(true);
            }
        }

        private void Validate()
        {
            // Example: when the product code makes the lot optional, CanContinue is true even with
            // no lot; when required, it needs a non-empty tag value.
            Adapter.CanContinue = !IsRequired() || Action.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault().HasValue();
        }

        protected override bool ValidateNext()
        {
            var lotNumber = Action.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault();
            // A missing required lot stops here with the required message, before the
            // specification is consulted.
            if (IsRequired() && lotNumber.DoesNotHaveValue())
            {
                Adapter.WarningMessage = LocalizableStrings.LotNumberRequired;
                return false;
            }

            // && binds tighter than ||, so an empty lot passes only when the device feature is
            // Optional, and any other lot must satisfy the specification, which is checked against
            // the input's value. Example: feature Optional and lot empty gives true without the
            // specification; a non-empty lot gets the specification's verdict.
            var valid = deviceConfig.LotNumberFeature == FeatureTristateOptions.Optional && lotNumber.DoesNotHaveValue() || lotNumberSpec.IsSatisfiedBy(lotNumberInput.Value);
            // A passing lot clears any earlier warning.
            Adapter.WarningMessage = valid ? null : lotNumberSpec.LocalizedErrorMessageFor(lotNumberInput.Value);
            return valid;
        }
        private void ValidateLotNumber(string updatedValue, bool showWarningOnInvalidInput)
        {
            // Typed text is checked on a throwaway ScannedItem and is not stored here.
            var updatedLotNumber = new ScannedItem()
            {
                Tag = new Tag()
                {
                    Value = updatedValue
                }
            };

            // The specification check comes first, so if it rejects an empty value its message
            // wins over LotNumberRequired; with showWarningOnInvalidInput false every branch ends
            // in clearing the warning.
            if (!lotNumberSpec.IsSatisfiedBy(updatedLotNumber) && showWarningOnInvalidInput)
            {
                Adapter.WarningMessage = lotNumberSpec.LocalizedErrorMessageFor(updatedLotNumber);
            }
            else if (IsRequired() && updatedValue.DoesNotHaveValue() && showWarningOnInvalidInput)
            {
                Adapter.WarningMessage = LocalizableStrings.LotNumberRequired;
            }
            else
            {
                Adapter.WarningMessage = null;
            }
        }

        private bool IsRequired()
        {
            // Evaluated on every call against the product code currently in the action data, so it
            // follows any change to that code.
            return lotNumberSpec.IsRequiredByConfig(Action.GetActionData<ProductCode>(ActionDataType.ProductCode));
        }
    }
}
