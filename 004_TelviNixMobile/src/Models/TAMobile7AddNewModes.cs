namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// In online mode, a secondary action "Add New" workflow can be selected in different ways
    /// </summary>
    public enum TAMobile7AddNewModes
    {
        /// <summary>
        /// Says how the Add New step starts in online mode.
        /// </summary>
        WithoutLookup = 0,
        GenericWithLookup = 1
    }
}
