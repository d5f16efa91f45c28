namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// When scanning Delivery Orders, what is the Identifier of the Order Type?
    /// </summary>
    public enum OrderTypeId
    {
        /// <summary>
        /// These ids must match the order type ids in the data.
        /// </summary>
        Delivery = 1,

        // Check Model/Json file for ROC db for correct Mode order types
        Branch = 2
    }
}
