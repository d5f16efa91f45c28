namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// Explicit values keep the numbers fixed if the order of members changes.
    /// </summary>
    public enum PhotoGalleryModalType
    {
        Delivery = 0,
        CancelOrder = 1,
        MaintenanceWorkOrder = 2,
        /// <summary>
        /// The gallery of the action's own photos, taken on a workflow step.
        /// </summary>
        ActionProperty = 3
    }
}
