/*
 * Drives the analysis summary step, which lists analyte entries for the first asset of the action.
 * The constructor builds untested default entries from post-fill analyte type rules. When any rule
 * analytes exist, canModifyAssetAnalytes is false and the add and modify buttons are hidden.
 * InitializeAsync seeds the action's entries from those defaults and wires the adapter callbacks.
 * Selecting an entry opens a context menu. Editing runs a secondary workflow and merges its result
 * into the entries by analyte id, and deleting asks for confirmation first. Each change is saved
 * for crash recovery.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AnalysisSummaryController : BaseAnalyzeController<IAnalysisSummaryAdapter, AnalyzeAction, AnalysisSummaryController>
    {
        /// <summary>
        /// This is the entry the context menu acts on, and null means nothing is selected. Add also
        /// places a fresh blank entry here before editing.
        /// </summary>
        private AnalysisEntry selectedAnalysisEntry = null;
        /// <summary>
        /// Holds the analytes of all rules for the asset. It stays null when no rule exists, and
        /// EditAnalysisSelected then falls back to all active rule analytes.
        /// </summary>
        private PostFillAnalyteTypeRuleAnalytes[] analyteTypeRuleAnalytes;
        private readonly AnalysisService analyteService;
        /// <summary>
        /// This is true only when the asset has no rule-derived analytes.
        /// </summary>
        private readonly bool canModifyAssetAnalytes;
        private readonly DeviceConfig deviceConfig;
        private readonly INavigationProvider navigationProvider;
        private readonly List<AnalysisEntry> analytes;

        public AnalysisSummaryController(IAnalysisSummaryAdapter adapter)
            : base(adapter)
        {
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
            analyteService = IoC.Resolve<AnalysisService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Only the first asset is used. canModifyAssetAnalytes is still false while this runs,
            // so every fetched entry gets RequiredIndicatorEnabled set to true.
            analytes = FetchAnalytesForAssetAndAction(Action.Assets.FirstOrDefault(), Action.ActionId);
            canModifyAssetAnalytes = analytes.None();
            Adapter.ShowAnalyteModificationButtons = canModifyAssetAnalytes;
            // When the signature is collected later in the flow, save-add-more is off on this
            // step.
            Adapter.EnableSaveAddMore = !deviceConfig.IsSignatureCollectedDuringAnalysis;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            selectedAnalysisEntry = null;
            Adapter.AddAnalysis = async () =>
            {
                selectedAnalysisEntry = new AnalysisEntry { AnalyteEntryType = AnalyteEntryType.NewEntry, AnalyteResult = AnalyteResult.Untested };
                await EditAnalysisSelected();
            };

            // Reseeds the entries when there are none, or when the first asset differs from the
            // one they were built for. For example, if CurrentAssetId is 7 and the first asset is
            // 9, the entries become the fresh defaults and CurrentAssetId becomes 9.
            if (Action.AnalysisEntries == null || Action.AnalysisEntries.None() || (Action.Assets.FirstOrDefault()?.AssetId != Action.CurrentAssetId))
            {
                Adapter.AnalysisEntries = analytes;
                Action.AnalysisEntries = analytes;
                Action.CurrentAssetId = Action.Assets.FirstOrDefault()?.AssetId;
            }

            var asset = Action.Assets.FirstOrDefault();
            // Prefers TagForDisplay, falls back to SerialNumber when the tag is empty, and uses an
            // empty string when there is no asset.
            var barcode = asset != null ? (asset.TagForDisplay.DoesNotHaveValue() ? asset.SerialNumber : asset.TagForDisplay) : String.Empty;

            Adapter.AnalysisEntries = Action.AnalysisEntries;
            Adapter.AnalysisMethod = Action.SelectedAnalysisMethod.ToString();
            Adapter.AnalyteTypeSelected = AnalyteTypeSelected;
            Adapter.Barcode = barcode;
            Adapter.ContextMenuComponent.CancelClicked = CancelSelections;
            Adapter.ContextMenuComponent.DeleteClicked = DeleteSelected;
            // Editing goes through the same workflow as adding, then clears the selection and
            // hides the menu.
            Adapter.ContextMenuComponent.OtherClicked = async () =>
            {
                await EditAnalysisSelected();
                CancelSelections();
            };
            Adapter.ContextMenuComponent.OtherText = LocalizableStrings.EditAnalysis;
            Adapter.LotNumber = Action.LotNumber.Tag.Value;
            // The label reads Next when a signature step follows and Save when this step ends the
            // flow.
            Adapter.NextLabel = deviceConfig.IsSignatureCollectedDuringAnalysis ? LocalizableStrings.MenuNext : LocalizableStrings.MenuSave;
            Adapter.UserName = IoC.Resolve<IPreferencesManager>().AuthenticationSession.UserDisplayName;
            Adapter.WarningMessage = String.Empty;
            Adapter.SaveAddMore = SaveAddMore;
            Adapter.ContextMenuComponent.Hide();
            await RefreshAsync();
        }

        protected override bool ValidateNext()
        {
            if (Action.AnalysisEntries.None())
            {
                Adapter.WarningMessage = LocalizableStrings.AnalytesRequired;
                return false;
            }

            // Only entries whose rule is required block progress while untested. Optional analytes
            // may stay untested.
            if (Action.AnalysisEntries.Any(e => e.AnalyteRule.IsRequired && e.AnalyteResult == AnalyteResult.Untested))
            {
                Adapter.WarningMessage = LocalizableStrings.UntestedAnalytes;
                return false;
            }

            return true;
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            Adapter.ContextMenuComponent.Hide();
            // Reassigns the list so the adapter redraws any entries added, replaced or removed
            // since the last refresh.
            Adapter.AnalysisEntries = Action.AnalysisEntries;
        }

        /// <summary>
        /// Flattens every analyte of every post-fill type rule into an untested entry. The
        /// analyteTypeRuleAnalytes field keeps the analytes of all rules, and
        /// EditAnalysisSelected passes it on; it stays null when no rule exists.
        /// </summary>
        private List<AnalysisEntry> FetchAnalytesForAssetAndAction(AssetEntry asset, int actionId)
        {
            var analytes = new List<AnalysisEntry>();
            var analyteTypeRules = analyteService.GetPostFillAnalyteTypeRules(asset, actionId).ToArray();
            foreach (int analyteTypeRuleId in analyteTypeRules.Select(a => a.Id))
            {
                var ruleAnalytes = analyteService.GetPostFillAnalyteTypeRuleAnalytes(analyteTypeRuleId).ToArray();
                // Appends each rule's analytes to the shared array. The null-coalescing operator
                // starts the first rule from an empty array.
                analyteTypeRuleAnalytes = (analyteTypeRuleAnalytes ?? new PostFillAnalyteTypeRuleAnalytes[0]).Concat(ruleAnalytes).ToArray();
                foreach (PostFillAnalyteTypeRuleAnalytes analyte in ruleAnalytes)
                {
                    // Sets AnalyteType on the rule analyte object itself, which is the same object
                    // stored in analyteTypeRuleAnalytes and in AnalyteRule.
                    analyte.AnalyteType = analyteService.GetPostFillAnalyteType(analyte.AnalyteId);
                    analytes.Add(new AnalysisEntry
                    {
                        AnalyteResult = AnalyteResult.Untested,
                        SelectedUnitOfMeasure = analyte.UnitOfMeasure,
                        MeasurementValue = String.Empty,
                        Uncertainty = String.Empty,
                        AnalyteRule = analyte,
                        RequiredIndicatorEnabled = !canModifyAssetAnalytes
                    });
                }
            }

            return analytes;
        }

        private void CancelSelections()
        {
            AnalyteTypeSelected(null);
        }

        private void AnalyteTypeSelected(AnalysisEntry entry)
        {
            selectedAnalysisEntry = entry;
            // A null entry clears the selection and restores the buttons. A non-null entry is
            // marked EditEntry, and the modify and save-add-more buttons stay hidden while the
            // menu is open.
            if (selectedAnalysisEntry is null)
            {
                Adapter.ContextMenuComponent.Hide();
                Adapter.DeselectAll();
                Adapter.ShowAnalyteModificationButtons = canModifyAssetAnalytes;
                Adapter.EnableSaveAddMore = !deviceConfig.IsSignatureCollectedDuringAnalysis;
            }
            else
            {
                Adapter.ContextMenuComponent.Show();
                selectedAnalysisEntry.AnalyteEntryType = AnalyteEntryType.EditEntry;
                Adapter.ShowAnalyteModificationButtons = false;
                Adapter.EnableSaveAddMore = false;
            }
        }

        private async Task EditAnalysisSelected()
        {
            // The workflow receives the selection's Clone(), the rule analytes or all active ones,
            // and whether the entries may be modified.
            var result = await navigationProvider.StartSecondaryWorkflow<AnalysisEntry>(
                Adapter,
                SecondaryWorkflowType.AnalysisDetails,
                new AnalysisDetailsOptions { AnalysisEntry = selectedAnalysisEntry?.Clone(), AnalyteTypeRuleAnalytes = analyteTypeRuleAnalytes ?? analyteService.GetAllActiveAnalyteTypeRuleAnalytes().ToArray(), CanModifyAssetAnalytes = canModifyAssetAnalytes });
            Adapter.EnableSaveAddMore = !deviceConfig.IsSignatureCollectedDuringAnalysis;

            // When the workflow returns no entry, the action's entries stay as they were.
            if (result is null)
            {
                return;
            }

            // Merges by AnalyteId. With entries for analytes 3 and 5, a result for 5 replaces
            // index 1, while a result for 8 is appended.
            var analyte = Action.AnalysisEntries.FirstOrDefault(a => a.AnalyteRule.AnalyteId == result.AnalyteRule.AnalyteId);
            var index = Action.AnalysisEntries.IndexOf(analyte);

            if (index != -1)
            {
                Action.AnalysisEntries[index] = result;
            }
            else
            {
                Action.AnalysisEntries.Add(result);
            }

            Adapter.WarningMessage = String.Empty;

            // Saves the current action for crash recovery after the change.
            SaveCrashRecovery(AppData.CurrentAction as PersistedAction);
        }

        private async Task DeleteSelected()
        {
            if (selectedAnalysisEntry is null)
            {
                Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
                return;
            }

            if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmItemDeleteTitle, LocalizableStrings.ConfirmItemDeleteMessage, LocalizableStrings.Remove, LocalizableStrings.DontRemove))
            {
                // Removes the selected entry by reference, then saves and refreshes. Whether
                // confirmed or declined, the buttons are restored and recovery is saved again.
                Action.AnalysisEntries.Remove(selectedAnalysisEntry);
                SaveCrashRecovery(Action);
                await RefreshAsync();
            }

            Adapter.ShowAnalyteModificationButtons = canModifyAssetAnalytes;

            SaveCrashRecovery(AppData.CurrentAction as PersistedAction);
        }
    }
}
