/*
 * Selects a product for a maintenance work order. A product counts as valid only when it has a
 * service or hard-good product code. A service product is recorded on the current maintenance
 * action as its only selected service code. A hard-good product causes a new line item for
 * quantity entry to be stored under the workflow options key before the base step runs.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectMaintenanceProductController : BaseSelectProductController<SelectMaintenanceProductController>
    {
        public SelectMaintenanceProductController(ISelectProductAdapter adapter) : base(adapter) { }

        protected override bool IsValid => base.IsValid && (Product?.ServiceProductCode != null || Product?.HardGoodProductCode != null);

        /// <summary>
        /// The new controller is built but not kept here.
        /// </summary>
        public static void Create(ISelectProductAdapter adapter) => new SelectMaintenanceProductController(adapter);

        protected override void OnProductSelected(Product product)
        {
            if (AppData.CurrentAction is MaintenanceWorkOrderAction maintenanceAction && product.ServiceProductCode != null)
            {
                // Any earlier selected service codes are replaced by a one-element list.
                maintenanceAction.SelectedServiceProductCodes = new List<ServiceProductCode>(1) { product.ServiceProductCode };
            }
        }

        protected override Task BeforeNextAsync()
        {
            if (Product.HardGoodProductCode != null)
            {
                // The line item uses this controller's OwnerFlag, with LineNumber -1 and IsNewLine
                // set.
                var enterQtyOptions = new MaintenanceWorkOrderEnterQuantityOptions
                {
                    LineItem = new OrderLineItem
                    {
                        HardGoodProductCode = Product.HardGoodProductCode,
                        OrderItemOwnerFlag = OwnerFlag,
                        LineNumber = -1
                    },
                    IsNewLine = true
                };
                Workflow.SetData(Workflow.WorkflowOptionsKey, enterQtyOptions);
            }

            return base.BeforeNextAsync();
        }
    }
}
