namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates valid server flags that might appear within an API response.  Typically these can trigger a special action within the app. 
    /// </summary>
    public enum ServerFlag
    {
        /// <summary>
        /// None is the usual value. Other flags ask the app for a confirmation step.
        /// </summary>
        None = 0,
        SortContainerAssetConfirmMove = 1,
        SortContainerConfirmContainerSwitch = 2
    }
}
