/*
 * Drives one screen that edits an analysis entry taken from the options, showing either drop-down
 * or text fields depending on the chosen analyte rule and writing every user edit back into that
 * entry through adapter callbacks. Five searchable rows feed selections into the entry. Choosing
 * an analyte rule rebuilds the value list and cascades to the instrument row, and choosing an
 * instrument cascades to the principle row; stale selections are cleared when the chosen id
 * changes. Editing the value, unit or rule resets the result to untested, so with device
 * validation on the user must press validate again before moving on. Before advancing, the entry
 * is stored in workflow data under "AnalysisEntry", and GetResult reads it back from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Secondary workflow step; its adapter exposes visibility flags, inputs and sub-adapters that this
/// controller sets and reacts to.
/// </summary>
public class AnalysisDetailsController(
    IAnalysisDetailsAdapter adapter,
    Options.AnalysisDetailsOptions options)
    : BaseSecondaryWorkflowController<IAnalysisDetailsAdapter, AnalysisDetailsController>(adapter)
{
    /// <summary>
    /// Kept as a field so callbacks and later methods can read the entry, the analyte rule list and
    /// CanModifyAssetAnalytes.
    /// </summary>
    private readonly Options.AnalysisDetailsOptions options = options;
    /// <summary>
    /// Read once at construction; every visibility flag, requirement and validation switch below
    /// comes from this snapshot.
    /// </summary>
    private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    /// <summary>
    /// Created near the end of InitializeAsync but referenced by the analyte rule callback, which
    /// only runs after initialization has assigned it.
    /// </summary>
    private SearchableRowComponentController<Mobile.Models.AnalyteSelectableValue> dropDownValueComponent;
    private SearchableRowComponentController<Mobile.Models.PostFillAnalyteTypeRuleAnalytes> analyteTypeComponent;
    private SearchableRowComponentController<Mobile.Models.AnalyteSelectableUom> unitOfMeasureComponent;
    private SearchableRowComponentController<Mobile.Models.AnalyticInstrument> instrumentComponent;
    private SearchableRowComponentController<Mobile.Models.AnalyticPrinciple> principleComponent;
    /// <summary>
    /// Set from the options at initialization; every callback below reads and writes this one
    /// entry.
    /// </summary>
    private Mobile.Models.AnalysisEntry analysisEntry;

    /// <summary>
    /// The new instance is not returned to the caller.
    /// </summary>
    public static void Create(IAnalysisDetailsAdapter adapter, Options.AnalysisDetailsOptions options) => new AnalysisDetailsController(adapter, options);

    protected override async Task InitializeAsync()
    {
        // Base initialization runs before the adapter is configured.
        await base.InitializeAsync();

        analysisEntry = options.AnalysisEntry;
        // Whatever result the entry arrives with is replaced by Untested here, and the result
        // label is hidden.
        ResetPassFail();
        // New entries get a searchable rule picker and edited entries a read-only label; an entry
        // of any other type shows neither.
        Adapter.AnalyteTypeSearchVisible = analysisEntry.AnalyteEntryType == Mobile.Models.AnalyteEntryType.NewEntry;
        Adapter.AnalyteTypeLabelAndTextVisible = analysisEntry.AnalyteEntryType == Mobile.Models.AnalyteEntryType.EditEntry;
        // The validate button and the pass/fail checkbox are mutually exclusive, chosen by the
        // same device flag.
        Adapter.ValidateButtonVisible = deviceConfig.EnableAnalyteValidation;
        Adapter.PassFailCheckboxVisible = !deviceConfig.EnableAnalyteValidation;
        InitializeAnalyteEntryFields();
        Adapter.SetPassFailChecked = analysisEntry.AnalyteResult == Mobile.Models.AnalyteResult.Pass;
        // Checked maps to Pass and unchecked to Fail; the checkbox never returns the result to
        // Untested.
        Adapter.OnPassFailCheckChanged = isChecked =>
        {
            analysisEntry.AnalyteResult = isChecked ? Mobile.Models.AnalyteResult.Pass : Mobile.Models.AnalyteResult.Fail;
        };
        // With validation disabled the button is hidden and pressing it does nothing.
        Adapter.OnValidateAnalytePressed = deviceConfig.EnableAnalyteValidation ? ValidateAnalyte : () => { };
        Adapter.ViewTitle = Localization.LocalizableStrings.Analysis;
        // A typed value invalidates any earlier pass/fail result.
        Adapter.ValueInput = new Input<string>(analysisEntry.MeasurementValue, value =>
        {
            analysisEntry.MeasurementValue = value;
            ResetPassFail();
        });
        // Uncertainty edits do not reset the result, unlike value, unit and rule changes.
        Adapter.UncertaintyInput = new Input<string>(analysisEntry.Uncertainty, uncertainty =>
        {
            analysisEntry.Uncertainty = uncertainty;
        });

        // Rule picker; its list is null when the options carry no analyte rules.
        analyteTypeComponent = new SearchableRowComponentController<Mobile.Models.PostFillAnalyteTypeRuleAnalytes>(
            Adapter.AnalyteTypeAdapter,
            Adapter,
            new Options.SearchOptions
            {
                Label = Localization.LocalizableStrings.AnalyteLabel,
                SearchPlaceholder = Localization.LocalizableStrings.AnalyteLabel,
                SearchType = Options.SearchType.CustomList,
                Items = options.AnalyteTypeRuleAnalytes?.Cast<Mobile.Models.ISelectableItem>().ToList(),
                Required = true,
                NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
            },
            new SearchableRowConfig<Mobile.Models.PostFillAnalyteTypeRuleAnalytes>
            {
                SelectedAction = (analyteRule, _) =>
                {
                    // Both flags compare the old rule id with the new one before the rule is
                    // replaced. The first selection (no old rule) sets them, and picking rule 5
                    // again when rule 5 is already set leaves them false so instrument and
                    // principle stay.
                    var updateInstruments = analysisEntry.AnalyteRule?.Id != analyteRule.Id;
                    var updatePrinciple = analysisEntry.AnalyteRule?.Id != analyteRule.Id;
                    analysisEntry.AnalyteRule = analyteRule;
                    // Refreshes the label and field visibility for the new rule's entry method.
                    InitializeAnalyteEntryFields();
                    if (analyteRule.AnalyteType.AnalyteEntryMethodType == Mobile.Models.AnalyteEntryMethodTypes.DropDown)
                    {
                        // Only drop-down rules rebuild the value list; a text rule leaves the
                        // previous options in the value row.
                        dropDownValueComponent.SetOptions(new Options.SearchOptions
                        {
                            Label = Localization.LocalizableStrings.AnalyteValue,
                            SearchPlaceholder = Localization.LocalizableStrings.PlaceholderAnalyteTypes,
                            SearchType = Options.SearchType.CustomList,
                            Items = analysisEntry.AnalyteRule?.AnalyteTypeValueList ?? [],
                            Required = true,
                            NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
                        });
                    }
                    ResetPassFail();
                    // Instrument first: clearing it empties the entry's instrument, so the
                    // principle update then sees no principle options and hides that row.
                    UpdateInstrumentRow(updateInstruments);
                    UpdatePrincipleRow(updatePrinciple);
                }
            });
        analyteTypeComponent.Initialize();
        // The device list is pipe-separated, for example "mg/L|ppm" gives two units; an empty
        // string gives one empty unit.
        var deviceUom = deviceConfig
            .PostFillUnitsOfMeasureList
            .Split('|')
            .ToList();
        
        unitOfMeasureComponent = new SearchableRowComponentController<Mobile.Models.AnalyteSelectableUom>(
            Adapter.ValueUomAdapter,
            Adapter,
            new Options.SearchOptions
            {
                Label = Localization.LocalizableStrings.UnitOfMeasure,
                SearchPlaceholder = Localization.LocalizableStrings.UnitOfMeasure,
                SearchType = Options.SearchType.CustomList,
                Items = options.CanModifyAssetAnalytes || analysisEntry.AnalyteRule.UnitOfMeasureSelectableItem.All(u => u.ItemDisplayName.DoesNotHaveValue())
                    ? deviceUom.Select(uom => new Mobile.Models.AnalyteSelectableUom
                        {
                            ItemDisplayName = uom,
                            ItemId = deviceUom.IndexOf(uom)
                        })
                        .Cast<Mobile.Models.ISelectableItem>()
                        .ToList()
                    : analysisEntry.AnalyteRule.UnitOfMeasureSelectableItem,
                Required = true,
                NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
            },
            new SearchableRowConfig<Mobile.Models.AnalyteSelectableUom>
            {
                SelectedAction = (unitOfMeasure, keyedIn) =>
                {
                    // Only the display name is stored on the entry, not the unit's id.
                    analysisEntry.SelectedUnitOfMeasure = unitOfMeasure.ItemDisplayName;
                    ResetPassFail();
                }
            });
        unitOfMeasureComponent.Initialize();
        // Shows the unit already saved on the entry.
        unitOfMeasureComponent.DisplayText = analysisEntry.SelectedUnitOfMeasure;

        dropDownValueComponent = new SearchableRowComponentController<Mobile.Models.AnalyteSelectableValue>(
            Adapter.ValueAdapter,
            Adapter,
            new Options.SearchOptions
            {
                Label = Localization.LocalizableStrings.AnalyteValue,
                SearchPlaceholder = Localization.LocalizableStrings.PlaceholderAnalyteValue,
                SearchType = Options.SearchType.CustomList,
                Items = analysisEntry.AnalyteRule?.AnalyteTypeValueList ?? [],
                Required = true,
                NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
            },
            new SearchableRowConfig<Mobile.Models.AnalyteSelectableValue>
            {
                SelectedAction = (value, keyedIn) =>
                {
                    analysisEntry.MeasurementValue = value.ItemDisplayName;
                    ResetPassFail();
                }
            });
        dropDownValueComponent.Initialize();
        // Shows the value already saved on the entry.
        dropDownValueComponent.DisplayText = analysisEntry.MeasurementValue;

        // These rows are created last; the update methods return early through their null guards
        // until they exist.
        InitializeInstrumentRow();
        InitializePrincipleRow();
    }

    private void InitializeInstrumentRow()
    {
        // No items yet; UpdateInstrumentRow supplies the rule's instruments.
        var instrumentSearchOptions = GetInstrumentSearchOptions();

        instrumentComponent = new SearchableRowComponentController<Mobile.Models.AnalyticInstrument>(
            Adapter.InstrumentAdapter,
            Adapter,
            instrumentSearchOptions,
            new SearchableRowConfig<Mobile.Models.AnalyticInstrument>
            {
                SelectedAction = (instrument, _) =>
                {
                    // Compared by id, so reselecting the same instrument keeps the chosen
                    // principle.
                    var isChanged = analysisEntry.Instrument?.Id != instrument?.Id;
                    analysisEntry.Instrument = instrument;
                    UpdatePrincipleRow(isChanged);
                }
            });
        instrumentComponent.Initialize();

        // False keeps any instrument already stored on the entry.
        UpdateInstrumentRow(false);
    }

    /// <summary>
    /// Called without a list, the options have null items.
    /// </summary>
    private Options.SearchOptions GetInstrumentSearchOptions(List<Mobile.Models.AnalyticInstrument> instrumentsAllowed = null)
    {
        return new Options.SearchOptions
        {
            Items = instrumentsAllowed?.OfType<Mobile.Models.ISelectableItem>().ToList(),
            Label = Localization.LocalizableStrings.Instrument,
            SearchPlaceholder = Localization.LocalizableStrings.PlaceholderInstrument,
            SearchType = Options.SearchType.CustomList,
            Required = deviceConfig.IsAnalyticInstrumentRequired,
            NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
        };
    }

    private void UpdateInstrumentRow(bool clearSelectedInstrument)
    {
        // Called from the rule callback, which may run before this row exists.
        if (instrumentComponent == null)
        {
            return;
        }

        // Clearing drops the entry's instrument and shows the placeholder text.
        if (clearSelectedInstrument)
        {
            analysisEntry.Instrument = null;
            instrumentComponent.DisplayText = Localization.LocalizableStrings.PlaceholderInstrument;
        }

        // A missing rule or a null instrument list both count as empty, which hides the row.
        var instrumentsAllowed = analysisEntry.AnalyteRule?.Instruments ?? [];
        Adapter.AnalyticInstrumentSearchVisible = instrumentsAllowed.HasItems();

        // With no instruments the options and display text are left as they were.
        if (instrumentsAllowed.None())
        {
            return;
        }

        var instrumentSearchOptions = GetInstrumentSearchOptions(instrumentsAllowed);

        instrumentComponent.SetOptions(instrumentSearchOptions);
        // Shows the entry's instrument name, or nothing when none is selected.
        instrumentComponent.DisplayText = analysisEntry.Instrument?.Name;
    }

    private void InitializePrincipleRow()
    {
        // No items yet; UpdatePrincipleRow supplies the instrument's principles.
        var principleSearchOptions = GetPrincipleSearchOptions();

        principleComponent = new SearchableRowComponentController<Mobile.Models.AnalyticPrinciple>(
            Adapter.PrincipleAdapter,
            Adapter,
            principleSearchOptions,
            new SearchableRowConfig<Mobile.Models.AnalyticPrinciple>
            {
                SelectedAction = (principle, _) =>
                {
                    analysisEntry.Principle = principle;
                }
            });
        principleComponent.Initialize();

        // False keeps any principle already stored on the entry.
        UpdatePrincipleRow(false);
    }

    /// <summary>
    /// Called without a list, the options have null items.
    /// </summary>
    private Options.SearchOptions GetPrincipleSearchOptions(List<Mobile.Models.AnalyticPrinciple> principlesAllowed = null)
    {
        return new Options.SearchOptions
        {
            Items = principlesAllowed?.OfType<Mobile.Models.ISelectableItem>().ToList(),
            Label = Localization.LocalizableStrings.Principle,
            SearchPlaceholder = Localization.LocalizableStrings.PlaceholderPrinciple,
            SearchType = Options.SearchType.CustomList,
            Required = deviceConfig.IsAnalyticPrincipleRequired,
            NoDataMessage = Localization.LocalizableStrings.NoSearchDataMessage
        };
    }

    /// <summary>
    /// Mirrors UpdateInstrumentRow, but the choices depend on the selected instrument instead of
    /// the rule.
    /// </summary>
    private void UpdatePrincipleRow(bool clearSelectedPrinciple)
    {
        if (principleComponent == null)
        {
            return;
        }

        if (clearSelectedPrinciple)
        {
            analysisEntry.Principle = null;
            principleComponent.DisplayText = Localization.LocalizableStrings.PlaceholderPrinciple;
        }

        // Principles come from the selected instrument; with no instrument the row is hidden.
        var principlesAllowed = analysisEntry.Instrument?.PrincipleOptions ?? [];
        Adapter.AnalyticPrincipleSearchVisible = principlesAllowed.HasItems();

        if (principlesAllowed.None())
        {
            return;
        }

        var principleSearchOptions = GetPrincipleSearchOptions(principlesAllowed);

        principleComponent.SetOptions(principleSearchOptions);
        principleComponent.DisplayText = analysisEntry.Principle?.Name;
    }

    protected override bool ValidateNext()
    {
        // The same gate that enables the continue button is checked again here.
        if (CanContinue.IsFalse())
        {
            return false;
        }

        // Requires an analyte rule; any method type other than drop-down goes through the text
        // checks.
        return analysisEntry.AnalyteRule.AnalyteType.AnalyteEntryMethodType == Mobile.Models.AnalyteEntryMethodTypes.DropDown
            ? ValidateNextDropDown()
            : ValidateNextText();
    }

    private bool ValidateNextDropDown()
    {
        // A drop-down entry only needs a value; no unit or uncertainty is checked.
        if (analysisEntry.MeasurementValue.DoesNotHaveValue())
        {
            Adapter.WarningMessage = Localization.LocalizableStrings.ValueRequired;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks run in order unit, uncertainty, value, and only the first failure's message is shown.
    /// </summary>
    private bool ValidateNextText()
    {
        if (analysisEntry.SelectedUnitOfMeasure.DoesNotHaveValue())
        {
            Adapter.WarningMessage = Localization.LocalizableStrings.AnalysisValueUomRequried;
            return false;
        }

        // Uncertainty is required only when the device enables it for analysis.
        if (deviceConfig.EnableUncertaintyInAnalysis && analysisEntry.Uncertainty.DoesNotHaveValue())
        {
            Adapter.WarningMessage = Localization.LocalizableStrings.AnalysisUncertaintyRequired;
            return false;
        }

        if (analysisEntry.MeasurementValue.DoesNotHaveValue())
        {
            Adapter.WarningMessage = Localization.LocalizableStrings.ValueRequired;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hides the result label but leaves the checkbox state untouched.
    /// </summary>
    private void ResetPassFail()
    {
        analysisEntry.AnalyteResult = Mobile.Models.AnalyteResult.Untested;
        Adapter.ResultTextVisible = false;
    }

    protected override Task RefreshAsync()
    {
        // Recomputed on each refresh so the button follows the latest selections.
        Adapter.CanContinue = CanContinue;
        
        return base.RefreshAsync();
    }

    /// <summary>
    /// All three conditions must hold for the user to continue.
    /// </summary>
    private bool CanContinue => ValidationRequirementsAreSatisfied
                                && InstrumentSelectionRequirementsAreSatisfied
                                && PrincipleSelectionRequirementsAreSatisfied;

    /// <summary>
    /// With validation on, an Untested result blocks continuing until validate sets Pass or Fail.
    /// </summary>
    private bool ValidationRequirementsAreSatisfied => deviceConfig.EnableAnalyteValidation.IsFalse()
                                                       || analysisEntry.AnalyteResult != Mobile.Models.AnalyteResult.Untested;

    /// <summary>
    /// Satisfied when not required, when an instrument is chosen, or when the rule offers none; for
    /// example a required instrument with a rule listing no instruments still passes.
    /// </summary>
    private bool InstrumentSelectionRequirementsAreSatisfied => deviceConfig.IsAnalyticInstrumentRequired.IsFalse()
                                                                || analysisEntry.Instrument != null
                                                                || (analysisEntry?.AnalyteRule?.Instruments?.None() ?? true);

    /// <summary>
    /// Likewise for principles, judged against the chosen instrument; no instrument means no
    /// options and so passes.
    /// </summary>
    private bool PrincipleSelectionRequirementsAreSatisfied => deviceConfig.IsAnalyticPrincipleRequired.IsFalse()
                                                               || analysisEntry.Principle != null
                                                               || (analysisEntry?.Instrument?.PrincipleOptions?.None() ?? true);

    private void ValidateAnalyte()
    {
        // An empty value changes nothing and leaves the result label hidden.
        if (analysisEntry.MeasurementValue.DoesNotHaveValue())
        {
            return;
        }

        // When asset analytes may be modified the result is Pass without checking the rule.
        if (options.CanModifyAssetAnalytes)
        {
            analysisEntry.AnalyteResult = Mobile.Models.AnalyteResult.Pass;
        }
        else if (analysisEntry.AnalyteRule.AnalyteType.AnalyteEntryMethodType == Mobile.Models.AnalyteEntryMethodTypes.DropDown)
        {
            ValidateDropDownAnalyteRule();
        }
        else
        {
            ValidateTextAnalyteRule();
        }

        // Shows the outcome and updates the button at once, since no refresh runs here.
        Adapter.ResultTextVisible = true;
        Adapter.ResultPassed = analysisEntry.AnalyteResult == Mobile.Models.AnalyteResult.Pass;
        Adapter.CanContinue = CanContinue;
    }
    
    private void ValidateDropDownAnalyteRule()
    {
        // Empty segments are dropped; an empty or all-separator list passes any value.
        var validValues = analysisEntry.AnalyteRule.ValidValueList.Split(['|'], StringSplitOptions.RemoveEmptyEntries);
        analysisEntry.AnalyteResult = Mobile.Models.AnalyteResult.Pass;

        if (validValues.HasItems())
        {
            // Compared case-insensitively and trimmed: list "Clear|Cloudy" with value " clear "
            // gives Pass, "hazy" gives Fail.
            analysisEntry.AnalyteResult = validValues.Select(v => v.ToLowerInvariant().Trim()).Contains(analysisEntry.MeasurementValue.ToLowerInvariant().Trim())
                ? Mobile.Models.AnalyteResult.Pass
                : Mobile.Models.AnalyteResult.Fail;
        }
    }

    private void ValidateTextAnalyteRule()
    {
        var lower = analysisEntry.AnalyteRule.LowerRange;
        var upper = analysisEntry.AnalyteRule.UpperRange;

        // An unparsable value leaves the result unchanged, which after any value edit is Untested,
        // so continuing stays blocked. Parsing uses the current culture.
        if (!decimal.TryParse(analysisEntry.MeasurementValue, out decimal val))
        {
            return;
        }

        // Both bounds are inclusive: with range 1 to 5, "5" gives Pass and "5.1" gives Fail.
        if (val < lower || val > upper)
        {
            analysisEntry.AnalyteResult = Mobile.Models.AnalyteResult.Fail;
        }
        else
        {
            analysisEntry.AnalyteResult = Mobile.Models.AnalyteResult.Pass;
        }
    }

    private void InitializeAnalyteEntryFields()
    {
        // With no rule both flags are false, hiding both field groups.
        var isDropDownType = analysisEntry.AnalyteRule?.AnalyteType.AnalyteEntryMethodType == Mobile.Models.AnalyteEntryMethodTypes.DropDown;
        var isTextType = analysisEntry.AnalyteRule?.AnalyteType.AnalyteEntryMethodType == Mobile.Models.AnalyteEntryMethodTypes.Text;

        Adapter.AnalyteTypeText = analysisEntry.AnalyteRule?.ItemDisplayName;
        Adapter.DropDownAnalyteTypeFieldsVisible = isDropDownType;
        Adapter.TextAnalyteTypeFieldsVisible = isTextType;
        // Uncertainty is only shown for text entries and only when the device enables it.
        Adapter.UncertaintyVisible = isTextType && deviceConfig.EnableUncertaintyInAnalysis;

        // The result label mirrors the stored result only when validation is enabled.
        if (deviceConfig.EnableAnalyteValidation)
        {
            switch (analysisEntry.AnalyteResult)
            {
                case Mobile.Models.AnalyteResult.Pass:
                    Adapter.ResultTextVisible = true;
                    Adapter.ResultPassed = true;
                    break;
                case Mobile.Models.AnalyteResult.Fail:
                    Adapter.ResultTextVisible = true;
                    Adapter.ResultPassed = false;
                    break;
                default:
                    Adapter.ResultTextVisible = false;
                    break;
            }
        }
    }

    protected override Task BeforeNextAsync()
    {
        // With validation off, a result the checkbox never set becomes Fail; Pass and Fail pass
        // through unchanged.
        analysisEntry.AnalyteResult = deviceConfig.EnableAnalyteValidation.IsFalse()
                                      && analysisEntry.AnalyteResult == Mobile.Models.AnalyteResult.Untested
            ? Mobile.Models.AnalyteResult.Fail
            : analysisEntry.AnalyteResult;
        // The key must match the one GetResult reads.
        Workflow.SetData("AnalysisEntry", analysisEntry);

        return Task.CompletedTask;
    }

    protected override object GetResult()
    {
        // The result is read back from workflow data rather than the field, so it is only present
        // after BeforeNextAsync has stored it.
        return Workflow.GetData<Mobile.Models.AnalysisEntry>("AnalysisEntry");
    }
}
