/*
 * Lets the user pick a reason for reprinting lot labels from a single-choice list built from a
 * configured form field. The chosen reason lives in workflow data under a fixed key, which also
 * makes it the controller's result. On first entry the reason is cloned from the workflow options
 * or started empty; later entries reuse the stored one. The last configured option, or a localized
 * fallback, counts as the "other" reason, which sets a flag and allows continuing even when the
 * reason is not otherwise valid.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectLotLabelReprintReasonController : BaseSecondaryWorkflowController<ISelectLotLabelReprintReasonAdapter, SelectLotLabelReprintReasonController>
    {
        private readonly FormFieldRepository formFieldRepository;
        private string otherReasonText;
        private SearchableListComponentController searchableListComponent;
        private SelectLotLabelReprintReasonOptions workflowOptions;

        public SelectLotLabelReprintReasonController(ISelectLotLabelReprintReasonAdapter adapter) : base(adapter)
        {
            formFieldRepository = IoC.Resolve<FormFieldRepository>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The options are read only when no reason is stored yet, so workflowOptions stays
            // unset when the screen is reopened.
            if (ReprintReason == null)
            {
                workflowOptions = Workflow.GetData<SelectLotLabelReprintReasonOptions>(Workflow.WorkflowOptionsKey);

                ReprintReason = workflowOptions.ReprintReason?.Clone() ?? new LotLabelReprintReason();
            }

            var reprintReasons = GetReprintReasons();

            var searchOptions = new SearchOptions
            {
                Label = LocalizableStrings.ReprintReason,
                SearchType = SearchType.CustomList,
                HideSearch = true,
                Items = reprintReasons.Cast<ISelectableItem>().ToList(),
                Required = true,
                DisableAutoSelect = true,
                OnlyShowSelectedItem = false
            };

            // The saved reason is matched by display text. With no match, the id is null and
            // nothing is preselected.
            var selectedReason = reprintReasons.FirstOrDefault(reason => reason.ItemDisplayName.Equals(ReprintReason?.Reason));

            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, searchOptions);
            await searchableListComponent.Initialize(ItemSelected, selectedItemId: selectedReason?.ItemId);

            Validate();
        }

        private GenericSelectableItem[] GetReprintReasons()
        {
            var formField = formFieldRepository.GetFormFieldFor(FormFieldIds.ReprintReason);
            if(formField == null)
            {
                throw new InvalidOperationException("Missing required fixed form field for Reprint Reason.");
            }

            var formFieldConfig = formField.ConfigurationJson.DeserializeToObject<FormFieldConfig>();
            // Without a config or options, the list has one localized "Other" item with a default
            // ItemId. That same text becomes the other-reason text, so picking it sets
            // IsOtherReason.
            if (formFieldConfig == null || formFieldConfig.Options.None())
            {
                otherReasonText = LocalizableStrings.Other;
                return new[]{
                    new GenericSelectableItem{ItemDisplayName = otherReasonText},
                };
            }

            // The last option is treated as the other reason, and ids are given in order. For
            // example, options A, B, C get ids 0, 1, 2, and C is the other reason.
            otherReasonText = formFieldConfig.Options.Last().Display;

            var id = 0;
            return formFieldConfig.Options.Select(option => new GenericSelectableItem{ ItemId = id++, ItemDisplayName = option.Display}).ToArray();
        }

        private void ItemSelected(SearchItem item)
        {
            if (item?.RawObject is not GenericSelectableItem reason)
            {
                return;
            }

            // Other is detected by display text, so a non-last option with the same text also
            // counts as other. Any other choice clears previously entered details.
            var isOtherReason = reason.ItemDisplayName.Equals(otherReasonText);
            if (!isOtherReason)
            {
                ReprintReason.Details = null;
            }

            ReprintReason.IsOtherReason = isOtherReason;
            ReprintReason.Reason = reason.ItemDisplayName;

            // After the change, the navigation button label is refreshed, crash recovery is saved
            // and CanContinue is recomputed.
            Adapter.UpdateRightNavigationBarButton(GetNextLabel(), Workflow.IsLastView(Workflow.CurrentView));
            SaveCrashRecovery();
            Validate();
        }

        private LotLabelReprintReason ReprintReason
        {
            get => Workflow.GetData<LotLabelReprintReason>("LotLabelReprintReason");
            set => Workflow.SetData("LotLabelReprintReason", value);
        }

        protected override object GetResult()
        {
            return ReprintReason;
        }

        private void Validate()
        {
            // An other reason allows continuing even when IsValid is false.
            Adapter.CanContinue = ReprintReason.IsValid || ReprintReason.IsOtherReason;
        }
    }
}
