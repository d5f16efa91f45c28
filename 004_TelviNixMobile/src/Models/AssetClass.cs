namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates all valid Asset Classes
    /// </summary>
    public enum AssetClass
    {
        /// <summary>
        /// Any is for filtering that matches every class, not for the class of a single asset.
        /// </summary>
        Cylinder = 0,
        Container = 1,
        Bundle = 2,
        Any = 3
    }
}
