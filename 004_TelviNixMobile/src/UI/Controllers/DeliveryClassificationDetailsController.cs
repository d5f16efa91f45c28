/*
 * Collects classification details for one delivered asset in a secondary workflow. The product
 * code, line item and chosen owner flag live in workflow data. The user picks an owner flag
 * through a searchable row and then presses Ship or Return. GetResult writes these values onto the
 * options' current asset. Which direction buttons appear depends on the current delivery action
 * and the product code.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DeliveryClassificationDetailsController : BaseSecondaryWorkflowController<IDeliveryClassificationDetailsAdapter, DeliveryClassificationDetailsController>
    {
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly DeliveryAssetClassificationOptions options;
        private SearchableRowComponentController<OrderItemOwnerFlag> ownerFlagRow;
        /// <summary>
        /// Set by whichever direction button was pressed, and read by GetResult.
        /// </summary>
        private bool isShip;


        public DeliveryClassificationDetailsController(IDeliveryClassificationDetailsAdapter adapter)
            : base(adapter)
        {
            orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
            options = Workflow.GetData<DeliveryAssetClassificationOptions>(Workflow.WorkflowOptionsKey);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleSetItemDetails;
            var action = AppData.CurrentAction.CastAs<DeliveryAction>();

            // Owner flag precedence: the line item's own flag first, then a flag already in
            // workflow data, then the repository default.
            if (LineItem?.OrderItemOwnerFlag != null)
            {
                OwnerFlag = LineItem.OrderItemOwnerFlag;
            }
            else if (OwnerFlag == null)
            {
                OwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
            }

            var rowConfig = new SearchableRowConfig<OrderItemOwnerFlag>
            {
                SelectedAction = (ownerFlag, _) =>
                {
                    OwnerFlag = ownerFlag;
                    Validate();
                },
            };

            ownerFlagRow = new SearchableRowComponentController<OrderItemOwnerFlag>(
                Adapter.OwnerFlagRow, Adapter, SearchOptions.OwnerFlags, rowConfig)
            {
                Disabled = LineItem?.OrderItemOwnerFlag != null,
            };
            ownerFlagRow.Initialize();
            ownerFlagRow.DisplayText = OwnerFlag?.AccountingCode;

            Adapter.ProductCodeName = ProductCode.Name;
            Adapter.ProductCodeDescription = ProductCode.Description;
            Adapter.ShipClicked = async () => await SetDirection(true);
            Adapter.ReturnClicked = async () => await SetDirection(false);
            Adapter.Instructions = GetInstructions(action);

            // A branch transfer hides Return. Otherwise, an obsolete product code or a
            // returns-only option hides Ship. Because the branches are exclusive, a branch
            // transfer keeps Ship even for an obsolete code.
            if (action != null && action.IsBranchTransfer)
            {
                Adapter.HideReturnButton();
            }
            else if (ProductCode.Status == ProductCodeStatus.Obsolete || options.ReturnsOnly)
            {
                Adapter.HideShipButton();
            }

            Validate();
        }

        private string GetInstructions(DeliveryAction action)
        {
            // The branch-transfer text takes priority over the obsolete text, and a non-obsolete
            // product code gives empty instructions.
            if (action != null && action.IsBranchTransfer)
            {
                return LocalizableStrings.OnlyDeliveryAllowedForBranchTransfer;
            }

            if (ProductCode.Status != ProductCodeStatus.Obsolete)
            {
                return string.Empty;
            }

            return LocalizableStrings.ProductCodeIsObsoleteInstructionsX0.FormatUsing(ProductCode.Name);
        }

        /// <summary>
        /// The line item's product code takes precedence over one stored directly in workflow data.
        /// </summary>
        private ProductCode ProductCode => LineItem?.ProductCode ?? Workflow.GetData<ProductCode>("AssetClassification_ProductCode");
        private OrderLineItem LineItem => Workflow.GetData<OrderLineItem>("AssetClassification_LineItem");

        /// <summary>
        /// Kept in workflow data under this key rather than in a field, so the value is shared
        /// through the workflow's data.
        /// </summary>
        private OrderItemOwnerFlag OwnerFlag
        {
            get => Workflow.GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag");
            set => Workflow.SetData("AssetClassification_OwnerFlag", value);
        }
        private async Task SetDirection(bool ship)
        {
            isShip = ship;
            await Next();
        }

        private void Validate()
        {
            Adapter.CanContinue = false;
        }

        protected override object GetResult()
        {
            // Changes the options' CurrentAsset object itself and returns it. LineNumber is -1
            // when there is no line item.
            var assetEntry = options.CurrentAsset;
            assetEntry.ProductCode = ProductCode;
            assetEntry.OrderItemOwnerFlagId = OwnerFlag?.Id;
            assetEntry.IsShip = isShip;
            assetEntry.LineNumber = LineItem?.LineNumber ?? -1;

            return assetEntry;
        }
    }
}
