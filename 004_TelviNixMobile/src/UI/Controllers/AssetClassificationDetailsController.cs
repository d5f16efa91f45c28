/*
 * Drives the screen where the user confirms an asset's product code and owner flag, then chooses
 * ship or return. State is read from and written to workflow data under shared
 * AssetClassification_ keys, so the product code and owner flag stored by the product-code
 * selection screen are picked up here. Initialize resolves the owner flag, wires the searchable
 * owner-flag row and the ship and return buttons, and hides whichever direction the action, the
 * product status or the options rule out. Pressing a direction records it and calls Next.
 * GetResult then writes the product code, owner flag id and direction into the options' current
 * asset entry.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    using System.Threading.Tasks;
    using Localization;
    using Infrastructure;
    using Extensions;
    using Behaviors;
    using Models;
    using Data.Repositories.Reference;
    using UI.Adapters;
    using UI.Actions;
    using Services;
    using Options;
    
    public class AssetClassificationDetailsController : BaseSecondaryWorkflowController<IAssetClassificationDetailsAdapter, AssetClassificationDetailsController>
    {
        private readonly OrderItemOwnerFlagRepository orderItemOwnerFlagRepository;
        private readonly AssetClassificationOptions options;

        private SearchableRowComponentController<OrderItemOwnerFlag> ownerFlagRow;
        /// <summary>
        /// Direction chosen by the last Ship or Return press. It stays false until SetDirection
        /// runs, and GetResult reads it.
        /// </summary>
        private bool isShip;

        public AssetClassificationDetailsController(IAssetClassificationDetailsAdapter adapter)
            : base(adapter)
        {
            orderItemOwnerFlagRepository = IoC.Resolve<OrderItemOwnerFlagRepository>();
            options = Workflow.GetData<AssetClassificationOptions>(Workflow.WorkflowOptionsKey);
        }

        protected override void Initialize()
        {
            base.Initialize();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleSetItemDetails;

            var action = AppData.CurrentAction.CastAs<DeliveryAction>();

            // Owner flag precedence: a flag already on the line item wins, then any earlier
            // workflow choice is kept, and the repository default is used only when both are
            // missing.
            if (LineItem?.OrderItemOwnerFlag != null)
            {
                OwnerFlag = LineItem.OrderItemOwnerFlag;
            }
            else if (OwnerFlag == null)
            {
                OwnerFlag = orderItemOwnerFlagRepository.GetDefaultOwnerFlag();
            }

            // Picking a flag stores it back into workflow data and revalidates, so GetResult sees
            // the latest choice.
            ownerFlagRow = new SearchableRowComponentController<OrderItemOwnerFlag>(Adapter.OwnerFlagRow, Adapter, SearchOptions.OwnerFlags, new SearchableRowConfig<OrderItemOwnerFlag>
            {
                SelectedAction = (ownerFlag, keyedIn) =>
                {
                    OwnerFlag = ownerFlag;
                    Validate();
                }
            })
            {
                // When the line item fixes the flag, the row is shown but locked so the user
                // cannot change it.
                Disabled = LineItem?.OrderItemOwnerFlag != null
            };

            ownerFlagRow.Initialize();
            // Shows the accounting code of the resolved flag, or nothing when no flag was found.
            ownerFlagRow.DisplayText = OwnerFlag?.AccountingCode;

            Adapter.ProductCodeName = ProductCode.Name;
            Adapter.ProductCodeDescription = ProductCode.Description;
            Adapter.ShipClicked = async () => await SetDirection(true);
            Adapter.ReturnClicked = async () => await SetDirection(false);
            Adapter.Instructions = GetInstructions(action);

            // Branch transfers are checked first, so they hide Return even for an obsolete product
            // or returns-only options. Otherwise an obsolete product or returns-only options hide
            // Ship.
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

        /// <summary>
        /// Follows the same order as the button rules. Branch-transfer text wins, non-obsolete
        /// products get empty instructions, and obsolete ones get the formatted message naming the
        /// product code.
        /// </summary>
        private string GetInstructions(DeliveryAction action)
        {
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

        private ProductCode ProductCode
        {
            // Prefers the line item's product code and falls back to the one the selection screen
            // stored under the same key.
            get { return LineItem?.ProductCode ?? Workflow.GetData<ProductCode>("AssetClassification_ProductCode"); }
        }

        private OrderLineItem LineItem
        {
            get { return Workflow.GetData<OrderLineItem>("AssetClassification_LineItem"); }
        }

        private OrderItemOwnerFlag OwnerFlag
        {
            get { return Workflow.GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag"); }
            set { Workflow.SetData("AssetClassification_OwnerFlag", value); }
        }

        /// <summary>
        /// The direction is stored before Next is awaited, and GetResult copies this field into the
        /// asset entry.
        /// </summary>
        private async Task SetDirection(bool ship)
        {
            isShip = ship;
            await Next();
        }

        /// <summary>
        /// Continue is kept disabled; the screen moves on through the Ship and Return buttons,
        /// which call Next.
        /// </summary>
        private void Validate()
        {
            Adapter.CanContinue = false;
        }

        protected override object GetResult()
        {
            // Fills in the entry obtained from options.CurrentAsset and returns it.
            // OrderItemOwnerFlagId is null when no flag was resolved.
            var assetEntry = options.CurrentAsset;
            assetEntry.ProductCode = ProductCode;
            assetEntry.OrderItemOwnerFlagId = OwnerFlag?.Id;
            assetEntry.IsShip = isShip;
            return assetEntry;
        }
    }
}
