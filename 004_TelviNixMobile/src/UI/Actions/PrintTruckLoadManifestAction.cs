using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Records that the truck's load manifest was printed, with the printed items, the printed text
/// and the signature given for it.
/// </summary>
public class PrintTruckLoadManifestAction : PersistedAction
{
    private const string PrintItemsKey = "PrintTruckLoadManifest_PrintItems";
    private const string FormattedPrintContentKey = "PrintTruckLoadManifest_FormattedPrintContent";
    private const string UserLocationIdKey = "PrintTruckLoadManifest_UserLocationId";
    private const string SignatureKey = "PrintTruckLoadManifest_Signature";
    private const string SignerNameKey = "PrintTruckLoadManifest_SignerName";

    private readonly TrucksService service;

    public PrintTruckLoadManifestAction(ActionState actionState)
        : base(MobileAction.PrintTruckLoadInventoryAction, null, actionState, new NoOpGeolocationService())
    {
        service = IoC.Resolve<TrucksService>();
    }

    public PrintTruckLoadManifestAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        service = IoC.Resolve<TrucksService>();
    }

    public List<TruckLoadInventoryLineItem> PrintItems
    {
        get => GetActionData<List<TruckLoadInventoryLineItem>>(PrintItemsKey) ?? new List<TruckLoadInventoryLineItem>();
        set => SetActionData(PrintItemsKey, value);
    }

    public string FormattedPrintContent
    {
        get => GetActionData<string>(FormattedPrintContentKey);
        set => SetActionData(FormattedPrintContentKey, value);
    }

    public int? UserLocationId
    {
        get => GetActionData<int?>(UserLocationIdKey);
        set => SetActionData(UserLocationIdKey, value);
    }

    public SignatureData Signature
    {
        get => GetActionData<SignatureData>(SignatureKey);
        set => SetActionData(SignatureKey, value);
    }

    public string SignerName
    {
        get => GetActionData<string>(SignerNameKey);
        set => SetActionData(SignerNameKey, value);
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await service.CreatePrintTruckManifestRecord(this);
    }
}
