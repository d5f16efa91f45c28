/*
 * Physical inventory audit kinds, with Unknown as the default zero value.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum PhysicalInventoryAuditType
    {
        Unknown,
        Complete,
        CycleByAssetFamilyCollection,
        CycleByAssetFamily
    }
}
