/*
 * Sets up container entry for the record-materials flow. Exactly one container must be entered and
 * found through the record-materials lookup, with barcode as the preferred input. Keying in is
 * blocked unless the device config allows keyed tracking numbers.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class RecordMaterialsEnterContainerController : BaseEnterContainerController
{
    private readonly DeviceConfig deviceConfig;

    public RecordMaterialsEnterContainerController(IRecordMaterialsEnterContainerAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public static void Create(IRecordMaterialsEnterContainerAdapter adapter)
    {
        // The controller is built and not kept in a variable.
        var controller = new RecordMaterialsEnterContainerController(adapter);
    }

    protected override AssetsEntryOptions ContainerEntryOptions => new()
    {
        RequireAssetToBeFound = true,
        DisableKeyIn = !deviceConfig.SortContainerAllowKeyedInTrackNums,
        MaxEntryQuantity = 1,
        LookupType = LookupTypes.ContainerForRecordMaterials,
        PreferredKeyInMode = KeyInMode.BarcodeOnly,
        Title = LocalizableStrings.ViewTitleScanContainer
    };

    protected override Task HandleResult(ContainerEntry container)
    {
        // The entered container is not acted on here; the task completes at once.
        return Task.CompletedTask;
    }
}
