namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Keys of the values that the steps of a secondary workflow hand on to each other.
    /// </summary>
    public static class WorkflowData
    {
        public const string OrderItemOwnerFlag = "OwnerFlag";
        public const string Product = "Product";
    }
}
