/*
 * Kinds of asset lookup, from local and action-driven lookups to specific workflows such as sorts,
 * fills, paperless delivery, audits, transfers, packs and lots. Local is the default zero value.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum LookupTypes
    {
        Local,
        LookupByAction,
        OnlineLookupRequired,
        PickAssetForSortTrip,
        ValidateAssetForSortTrip,
        ContainerForContainerSort,
        ContainerForSimpleDeliverySort,
        ContainerForRecordMaterials,
        AddAssetToContainerSort,
        ReserveAssets,
        SetExpirationDate,
        RackFill,
        NormalFill,
        PaperlessDeliveryOffline,
        PaperlessDeliveryOnline,
        CustomerAuditOnline,
        BranchTransferSend,
        UnmakePack,
        AddToPack,
        RemoveFromLot,
        PhysicalInventoryAudit,
        SimpleDelivery
    }
}
