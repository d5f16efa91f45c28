/*
 * Makes the user type again each key field, and possibly the serial number, whose validation value
 * differs from the original value on the KeyFieldAction, one entry at a time through an embedded
 * EnterKeyFieldsComponentController. Initialization builds the ordered list of key field ids to
 * re-check from the device config and starts with the serial number when serial number validation
 * is on and its validation entry differs, otherwise with the first listed key field. The
 * component's setters write input into serialNumberInput or the current KeyFieldValue;
 * ValidateNextAsync checks each entry, moves to the next field while any remain, and at the end
 * hands all values to the action and, when it reports true, swaps the accepted values into the
 * action and saves crash recovery. componentController and keyFieldIdsToValidate are assigned only
 * in InitializeAsync, so every other member depends on it having run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class KeyFieldReentryController : BaseActionController<IEnterKeyFieldsAdapter, KeyFieldAction, KeyFieldReentryController>
    {
        private EnterKeyFieldsComponentController componentController;
        /// <summary>
        /// Null while the serial number is being re-entered; after that it always holds the field
        /// on screen, as a new object for each field.
        /// </summary>
        private KeyFieldValue? currentKeyField;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Holds only entries that passed CurrentKeyFieldInputIsValid; they overlay the original
        /// values when the final set is built.
        /// </summary>
        private readonly HashSet<KeyFieldValue> keyFieldInputValues = new HashSet<KeyFieldValue>();
        private List<int> keyFieldIdsToValidate;
        private string? serialNumberInput;

        public KeyFieldReentryController(IEnterKeyFieldsAdapter adapter) : base(adapter)
        {
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override async Task InitializeAsync()
        {
            // Scans are accepted only when serial number validation is on.
            if (deviceConfig.EnableSerialNumberValidation)
            {
                Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
                Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
            }

            await base.InitializeAsync();
            
            // The getters return null for every id and for the serial number, so no existing value
            // is handed to the component; the user's input comes back only through the two
            // setters.
            componentController = new EnterKeyFieldsComponentController(Adapter.EnterKeyFieldsComponent, Adapter,
                                                                        new EnterKeyFieldOptions
                                                                        {
                                                                            GetKeyFieldValue = id => null,
                                                                            SetKeyFieldValue = SetKeyFieldValue,
                                                                            GetSerialNumber = () => null,
                                                                            SetSerialNumber = SetSerialNumber,
                                                                        });
            
            componentController.Initialize();
            
            keyFieldIdsToValidate = GetKeyFieldIdsToValidate();

            // The serial number takes priority; key fields are reached from it later, when
            // ValidateNextAsync picks the first id in the list.
            if (deviceConfig.EnableSerialNumberValidation && Action.ValidationEntryDiffersFromOriginalSerialNumber)
            {
                Adapter.EnterKeyFieldsComponent.ShowSerialNumber = true;
                Adapter.EnterKeyFieldsComponent.WarningMessage = LocalizableStrings.KeyFieldReentryMessage
                    .FormatUsing(LocalizableStrings.LabelSerialNumber,
                                 Action.SerialNumberValidationEntry);
            }
            else if (keyFieldIdsToValidate.Any())
            {
                SetCurrentKeyField(keyFieldIdsToValidate.First());
            }

            // Continuing is always enabled here, because mismatches are caught in
            // ValidateNextAsync rather than by disabling the button.
            Adapter.CanContinue = true;
            await InitializeVoiceEntryAsync(Adapter);
        }

        /// <summary>
        /// Only the current field is written. The id and saveCrashRecovery are ignored.
        /// </summary>
        private void SetKeyFieldValue(int id, string? value, bool saveCrashRecovery)
        {
            currentKeyField.NullOr(field => field.Value = value);
        }

        private void SetSerialNumber(string? serialNumber)
        {
            serialNumberInput = serialNumber;
        }

        /// <summary>
        /// Only configured ids that also appear on the action and need checking are kept, in the
        /// action's own order. For example, with configured ids 3 and 7, key fields 3, 5 and 7, and
        /// validation values matching for 3 but differing for 7, the result is just 7.
        /// </summary>
        private List<int> GetKeyFieldIdsToValidate()
        {
            if (deviceConfig.KeyFieldsToValidate.DoesNotHaveValue())
            {
                return new List<int>();
            }

            var eligibleFields = deviceConfig.KeyFieldsToValidate.ToIntegerList().ToList();

            return Action.KeyFields
                .Where(kf => eligibleFields.Contains(kf.Key))
                .Where(ValidationValueIsMissingOrDiffersFromOriginal)
                .Select(kf => kf.Key)
                .ToList();
        }

        private bool ValidationValueIsMissingOrDiffersFromOriginal(KeyValuePair<int, string?> keyField)
        {
            // A field with no validation value at all counts as differing, so it is always
            // re-entered.
            return Action.KeyFieldValidationValues.DoesNotContainKey(keyField.Key) ||
                   Action.KeyFieldValidationValues[keyField.Key] != keyField.Value;
        }

        private void SetCurrentKeyField(int? newKeyFieldId)
        {
            // Asking again for the field already shown, or for a null id, does nothing, so what
            // the user has typed is not reset.
            if (currentKeyField?.TypeId == newKeyFieldId || !newKeyFieldId.HasValue)
            {
                return;
            }

            var keyField = customAssetInfoTypeRepository.Get(newKeyFieldId.Value);
            currentKeyField = new KeyFieldValue(keyField);
            // The component is limited to this single field, and the serial number box is hidden.
            componentController.KeyFieldIds = newKeyFieldId.Value.AsList();
            Adapter.EnterKeyFieldsComponent.ShowSerialNumber = false;
            Adapter.EnterKeyFieldsComponent.WarningMessage = GetKeyFieldWarningMessage();
            
            // Voice entry state is reset so dictation applies to the new field.
            VoiceEntryService?.InitializeStateForVoiceEntry();
        }

        private string? GetKeyFieldWarningMessage()
        {
            if (currentKeyField == null)
            {
                return null;
            }

            string name = currentKeyField.TypeName;
            // The value named in the warning is the field's own value when it has one, otherwise
            // the action's validation value for that field, formatted for display by the action.
            string expectedValue = currentKeyField.Value.HasValue() 
                ? currentKeyField.Value
                : Action.GetKeyFieldValidationValue(currentKeyField.TypeId)!;
            string displayValue = Action.GetDisplayValueForKeyField(currentKeyField.TypeId, expectedValue);

            return LocalizableStrings.KeyFieldReentryMessage.FormatUsing(name, displayValue);
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            bool isValid = IsReenteringSerialNumber
                ? await SerialNumberInputIsValid()
                : await CurrentKeyFieldInputIsValid();
            
            if (!isValid)
            {
                Adapter.ShowToast(LocalizableStrings.KeyFieldValidationMismatch);
                return false;
            }

            // After the serial number the first key field follows; FirstOrDefault yields 0 for an
            // empty list, and the test below treats any id of 0 or less as no field remaining.
            int nextKeyFieldId = IsReenteringSerialNumber
                ? keyFieldIdsToValidate.FirstOrDefault()
                : GetNextKeyFieldId();
            
            if (nextKeyFieldId > 0)
            {
                SetCurrentKeyField(nextKeyFieldId);
                
                // Don't continue while another key field remains to be re-entered
                return false;
            }

            // If the serial number was never re-entered, the action's current serial number is
            // used.
            string? serialNumber = serialNumberInput ?? Action.CurrentSerialNumber;
            var newKeyFieldValues = GetReenteredKeyFieldValues();
            // The controller passes itself in; only a true result leads to the values being
            // swapped and the step being completed.
            bool recordUpdated = await Action.ValuesDoNotMatchExistingAsset(serialNumber, newKeyFieldValues, this);
            
            if (recordUpdated)
            {
                UpdateActionWithNewValues();                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Can only be true before the first key field is shown, since currentKeyField is never set
        /// back to null.
        /// </summary>
        private bool IsReenteringSerialNumber => 
            currentKeyField == null && deviceConfig.EnableSerialNumberValidation &&
            Action.ValidationEntryDiffersFromOriginalSerialNumber;

        private int GetNextKeyFieldId()
        {
            // Skips up to the current id and then one more. For the list 4, 9, 12 with 9 current,
            // this gives 12; with 12 current, or with no current field, it gives 0.
            return keyFieldIdsToValidate
                .SkipWhile(id => currentKeyField == null || id != currentKeyField.TypeId)
                .Skip(1)
                .FirstOrDefault();
        }

        /// <summary>
        /// Matching the current serial number is accepted silently, while matching the validation
        /// entry needs the user's confirmation; both comparisons are ordinal and ignore case.
        /// </summary>
        private async Task<bool> SerialNumberInputIsValid()
        {
            if (SerialNumberInputMatchesOriginalEntry)
            {
                return true;
            }

            if (SerialNumberInputMatchesValidationEntry)
            {
                string message = LocalizableStrings.ConfirmKeyFieldOverride
                                     .FormatUsing(LocalizableStrings.LabelSerialNumber, serialNumberInput);

                if (await ConfirmOverridenValue(LocalizableStrings.LabelSerialNumber, message))
                {
                    return true;
                }
            }

            return false;
        }

        private Dictionary<int, string?> GetReenteredKeyFieldValues()
        {
            // Starts from the action's original key field values and replaces those the user
            // re-entered and had accepted.
            var values = Action.KeyFields
                .ToDictionary(entry => entry.Key, entry => entry.Value);

            foreach (KeyFieldValue field in keyFieldInputValues)
            {
                values[field.TypeId] = field.Value;
            }

            return values;
        }

        /// <summary>
        /// Whichever side the input matched, the other side is set to it. For a key field with
        /// original A and validation value B, entering A makes the validation value A, and entering
        /// and confirming B makes the original B.
        /// </summary>
        private void UpdateActionWithNewValues()
        {
            if (SerialNumberInputMatchesOriginalEntry)
            {
                Action.SerialNumberValidationEntry = serialNumberInput;
            }

            if (SerialNumberInputMatchesValidationEntry)
            {
                // New value is actually the serial number to validate against, so use it
                Action.CurrentSerialNumber = serialNumberInput;
            }

            foreach (KeyFieldValue field in keyFieldInputValues)
            {
                string? originalValue = Action.GetKeyFieldValue(field.TypeId);
                string? validationValue = Action.GetKeyFieldValidationValue(field.TypeId);

                if (field.Value == originalValue)
                {
                    // New value is actually the original key field value, so switch them
                    Action.SetKeyFieldValidationValue(field.TypeId, originalValue);
                }

                if (field.Value == validationValue)
                {
                    // New value is actually the key field value to validate against
                    Action.SetKeyFieldValue(field.TypeId, field.Value, saveCrashRecovery: true);
                }
            }
                
            // Crash recovery is saved once, after every value has been swapped.
            SaveCrashRecovery();
        }

        private bool SerialNumberInputMatchesOriginalEntry =>
            string.Equals(serialNumberInput, Action.CurrentSerialNumber, System.StringComparison.OrdinalIgnoreCase);

        private bool SerialNumberInputMatchesValidationEntry =>
            string.Equals(serialNumberInput, Action.SerialNumberValidationEntry, System.StringComparison.OrdinalIgnoreCase);

        private async Task<bool> ConfirmOverridenValue(string title, string message)
        {
            return await Adapter.ConfirmAsync(title, message,
                                              LocalizableStrings.Yes, LocalizableStrings.No);
        }

        /// <summary>
        /// Empty input is rejected, and unlike the serial number these comparisons are case
        /// sensitive.
        /// </summary>
        private async Task<bool> CurrentKeyFieldInputIsValid()
        {
            if (currentKeyField == null || currentKeyField.Value.DoesNotHaveValue())
            {
                return false;
            }

            int keyFieldId = currentKeyField.TypeId;
            string? originalValue = Action.GetKeyFieldValue(keyFieldId);
            string? expectedValue = Action.GetKeyFieldValidationValue(keyFieldId);

            if (currentKeyField.Value == originalValue)
            {
                keyFieldInputValues.Add(currentKeyField);
                return true;
            }

            if (currentKeyField.Value == expectedValue)
            {
                // We only want to record a discrepancy if the user types in the value to validate against.
                string keyFieldName = currentKeyField.TypeName;
                string message = LocalizableStrings.ConfirmKeyFieldOverride.FormatUsing(keyFieldName, currentKeyField.Value);

                if (await ConfirmOverridenValue(keyFieldName, message))
                {
                    keyFieldInputValues.Add(currentKeyField);
                    return true;
                }
            }

            return false;
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Scans go to the component controller, which interprets the value; the tag type is
            // not passed on.
            await componentController.HardwareScanReceived(value);
        }
    }
}
