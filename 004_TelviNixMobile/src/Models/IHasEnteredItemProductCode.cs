namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An interface that represents that the product code of the item entered in this DynamicFormAnswer is available. Currently used for displaying prepopulated Form Fields
    /// </summary>
    public interface IHasEnteredItemProductCode
    {
        /// <summary>
        /// Product Code of the asset or hard good scanned in this DynamicFormAnswer
        /// </summary>
        string ItemProductCode { get; }


        /// <summary>
        /// Description of the product code
        /// </summary>
        string ItemProductCodeDescription { get; }
    }
}
