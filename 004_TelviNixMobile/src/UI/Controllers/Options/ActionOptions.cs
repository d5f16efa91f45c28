namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// Keys of the action options that screens read; a screen filter's key is its type name plus
    /// "Filter".
    /// </summary>
    public static class ActionOptions
    {
        public const string OwnershipFilter = "OwnershipFilter";
        public const string OwnershipTypeFilter = "OwnershipTypeFilter";
    }
}
