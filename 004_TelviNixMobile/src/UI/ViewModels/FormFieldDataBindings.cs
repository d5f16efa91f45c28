/*
 * Binding names for form fields. The location variants share a Locations prefix with a qualifier
 * in parentheses, such as Locations(Truck).
 */
namespace TelviNix.Mobile.UI.ViewModels
{
    public static class FormFieldDataBindings
    {
        public const string OriginalOwner = "OriginalOwner";
        public const string Odometer = "Odometer";
        public const string Locations = "Locations";
        public const string Locations_Limited = "Locations(Limited)";
        public const string Locations_BranchLimited = "Locations(BranchLimited)";
        /// <summary>
        /// These two constant names read Location_, but their values still use the plural
        /// Locations( prefix like the others.
        /// </summary>
        public const string Location_Branch = "Locations(Branch)";
        public const string Location_Truck = "Locations(Truck)";
        public const string Location_TruckDefault = "Locations(TruckDefault)";
        public const string PurchaseOrder = "PurchaseOrder";
    }
}
