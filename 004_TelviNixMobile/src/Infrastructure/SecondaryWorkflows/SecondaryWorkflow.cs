/*
 * Holds the state of one secondary workflow: its type, its ordered list of views, the current
 * view, and a store of data keyed by string that views and actions read and write. The workflow
 * type selects an ISecondaryAction from a static table, falling back to a plain SecondaryAction.
 * That action decides which views are valid and builds the result. The keys for options, data and
 * view results are built from the workflow type, so WorkflowType must be set before any of them is
 * stored or read.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

using L = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows;

public class SecondaryWorkflow
{
    private static readonly ISecondaryAction DefaultAction = new SecondaryAction();

    /// <summary>
    /// These instances are shared by every workflow. The subclasses shown have no fields and read
    /// everything from the workflow passed in. Some types map to separate instances of the same
    /// class.
    /// </summary>
    private static readonly IReadOnlyDictionary<SecondaryWorkflowType, ISecondaryAction> Actions =
        new Dictionary<SecondaryWorkflowType, ISecondaryAction>
        {
            {SecondaryWorkflowType.ReclassifyAsset, new SecondaryReclassifyAssetAction()},

            // Product entry workflows
            {SecondaryWorkflowType.ProductEntry, new SecondaryProductEntryAction()},

            // Classify Asset work flows
            {SecondaryWorkflowType.ClassifyAsset, new SecondaryClassifyAssetAction()},
            {SecondaryWorkflowType.ClassifyDeliveryNotScannedOrHardGood, new SecondaryClassifyDeliveryNotScannedOrHardGoodAction()},
            {SecondaryWorkflowType.ClassifyDeliveryAsset, new SecondaryClassifyDeliveryAssetAction()},

            // Maintenance Work Order work flows
            {SecondaryWorkflowType.SecondaryAddNew, new SecondaryAddNewAction()},
            {SecondaryWorkflowType.AmendInventoryAddLineItem, new SecondaryAmendInventoryAddLineItemAction()},
            {SecondaryWorkflowType.MaintenanceWorkOrderEnterQuantity, new SecondaryMaintenanceAction()},
            {SecondaryWorkflowType.MaintenanceAddHardGoods, new SecondaryMaintenanceAction()},

            // Delivery workflows
            {SecondaryWorkflowType.DeliveryEnterQuantity, new SecondaryDeliveryEnterQuantityAction()},
            {SecondaryWorkflowType.DeliveryAddLineItem, new SecondaryDeliveryAddLineItemAction()},
            
            // Key fields workflows
            {SecondaryWorkflowType.ManualAssetEntryViaKeyFields, new SecondaryManualAssetEntryViaKeyFieldsAction()},

            // Select Product workflows (that can't be generic enter product quantity workflows
            {SecondaryWorkflowType.SelectProductAndQuantityForLoad, new SecondarySelectProductForLoadAction()},
            {SecondaryWorkflowType.SelectQuantityForLoad, new SecondarySelectProductForLoadAction()},

            {SecondaryWorkflowType.CollectReprintReason, new SecondaryCollectReprintReasonAction()}
        };

    private readonly Dictionary<SecondaryWorkflowType, string> viewTitleDictionary;

    /// <summary>
    /// This key does not include the workflow type, so it is the same string for every workflow.
    /// </summary>
    public static string OwnershipDataKey => "Ownership";

    private IDictionary<string, object> DataObjects { get; }

    public SecondaryWorkflowType WorkflowType { get; set; }

    /// <summary>
    /// Example: for ProductEntry the key is "ProductEntry_Options".
    /// </summary>
    public string WorkflowOptionsKey => $"{WorkflowType}_Options";

    public string WorkflowDataKey => $"{WorkflowType}_Data";

    public MobileViews[] Views { get; set; }

    public MobileViews CurrentView { get; set; }

    public SecondaryWorkflow()
    {
        DataObjects = new Dictionary<string, object>();

        // Only SecondaryAddNew has a title; ViewTitle returns null for every other type.
        viewTitleDictionary = new Dictionary<SecondaryWorkflowType, string>
        {
            { SecondaryWorkflowType.SecondaryAddNew, L.ViewTitleAddNew }
        };
    }

    public bool IsLastView(MobileViews view)
    {
        // Compares against the last view that passes IsViewValid, not the last entry in the array;
        // Last with a predicate throws InvalidOperationException when no view is valid.
        return view.Equals(Views.Last(IsViewValid));
    }

    public bool IsFirstView(MobileViews view)
    {
        // Like IsLastView, this uses the first valid view, and First throws when no view is valid.
        return view.Equals(Views.First(IsViewValid));
    }

    public bool IsViewValid(MobileViews view)
    {
        return SecondaryAction.IsViewValid(this, view);
    }

    public object GetResult()
    {
        return SecondaryAction.AssembleResult(this);
    }

    /// <summary>
    /// Looked up on every access, so changing WorkflowType also changes the action used for
    /// validity and the result.
    /// </summary>
    private ISecondaryAction SecondaryAction => Actions.GetValueOrDefault(WorkflowType, DefaultAction);

    public void SetData(string key, object value)
    {
        DataObjects.SetObject(key, value);
    }

    public T GetData<T>(string key)
    {
        return DataObjects.GetObject<T>(key);
    }

    public void SetViewResult(MobileViews view, object result)
    {
        SetData(ViewResultKey(view), result);
    }

    public T GetViewResult<T>(MobileViews view)
    {
        return GetData<T>(ViewResultKey(view));
    }

    private string ViewResultKey(MobileViews view)
    {
        // Example: type DeliveryEnterQuantity with view EnterNotScannedVolume gives
        // "DeliveryEnterQuantity_EnterNotScannedVolume_Result".
        return $"{WorkflowType}_{view}_Result";
    }

    public string ViewTitle => viewTitleDictionary.GetValueOrDefault(WorkflowType, null);
}
