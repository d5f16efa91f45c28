/*
 * Holds a truck load inventory amendment in the action data: start and end dates, a reason and a
 * list of unsaved line items, each property reading and writing its own string key. Saving passes
 * the whole action to the resolved trucks service. Both constructors resolve that service and set
 * PreferImmediateSync.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using ITrucksServices = TelviNix.Mobile.Core.Services.TrucksService;

namespace TelviNix.Mobile.UI.Actions;

public class AmendTruckLoadInventoryAction : PersistedAction {
    private readonly ITrucksServices service;
    /// <summary>
    /// Each key is distinct so the four stored values don't overwrite one another; changing a key
    /// stops reads from finding values already stored under the old one.
    /// </summary>
    private const string AmendStartDateKey = "AmendTruckLoadManifest_AmendStartDate";
    private const string AmendEndDateKey = "AmendTruckLoadManifest_AmendEndDate";
    private const string AmendReasonKey = "AmendTruckLoadManifest_AmendReason";
    private const string UnsavedAmendItemsKey = "AmendTruckLoadManifest_UnsavedAmendItems";

    public AmendTruckLoadInventoryAction(ActionState actionState)
        : base(MobileAction.AmendTruckLoadInventoryAction, null, actionState, new NoOpGeolocationService()) {
        service = IoC.Resolve<ITrucksServices>();
        PreferImmediateSync = true;
    }

    public AmendTruckLoadInventoryAction(
            MobileAction mobileAction, ActionConfig actionConfig, ActionState actionState, IGeolocationService geolocationService
        )
        : base(mobileAction, actionConfig, actionState, geolocationService) {
        service = IoC.Resolve<ITrucksServices>();
        PreferImmediateSync = true;
    }

    /// <summary>
    /// The server configuration is not used; saving is left to the trucks service, which receives
    /// this action with all its stored data.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig) {
        await service.SaveAmendTruckInventoryActionAsync(this);
    }

    public DateTime AmendStartDate { get => GetActionData<DateTime>(AmendStartDateKey); set => SetActionData(AmendStartDateKey, value); }
    public DateTime AmendEndDate { get => GetActionData<DateTime>(AmendEndDateKey); set => SetActionData(AmendEndDateKey, value); }

    public List<TruckLoadInventoryLineItem> UnsavedAmendItems {
        get => GetActionData<List<TruckLoadInventoryLineItem>>(UnsavedAmendItemsKey);
        set => SetActionData(UnsavedAmendItemsKey, value);
    }

    public string AmendReason { get => GetActionData<string>(AmendReasonKey); set => SetActionData(AmendReasonKey, value); }
}
