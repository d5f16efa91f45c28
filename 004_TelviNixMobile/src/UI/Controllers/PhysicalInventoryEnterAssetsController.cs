/*
 * Reuses the shared audit asset-entry controller for physical inventory. It changes only the
 * warning shown for an unrecognized product code, which uses the physical-inventory wording.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public class PhysicalInventoryEnterAssetsController : BaseAuditEnterAssetsController
{
    public PhysicalInventoryEnterAssetsController(IBaseAuditEnterAssetsAdapter adapter) : base(adapter) {}
    public new static void Create(IBaseAuditEnterAssetsAdapter adapter) => new PhysicalInventoryEnterAssetsController(adapter);

    protected override string UnrecognizedProductCodeWarningMessage => LocalizableStrings.UnrecognizedProductCodePhysicalInventoryWarningMessage;
}
