/*
 * Stores the outcome of a secondary add-new step as its own add-new action record. It builds an
 * AddNewAction around a new MobileAction and copies the result's ownership, owner-holder and asset
 * onto it. It then flags the parent action and stores the record with the session and server
 * configuration from the preferences manager. The save-succeeded sound plays only after that store
 * has been awaited.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data;

public static class SecondaryWorkflowPersistence
{
    public static async Task SaveSecondaryAddNewRecord(IAdapter adapter, SecondaryAddNewResult result, DateTime started, IAction parentAction)
    {
        // A null result or a null asset returns at once, so nothing is stored, the parent is not
        // flagged and no sound plays.
        if (result?.Asset == null) return;

        var asset = result.Asset;
        var mobileAction = new MobileAction
        {
            TId = 11,
            Name = LocalizableStrings.ViewTitleAddNew
        };
        var locationService = IoC.Resolve<IGeolocationServiceFactory>().Create();
        var addNewAction = new AddNewAction(mobileAction, null, null, locationService)
        {
            Started = started
        };
        addNewAction.SetActionData(ActionDataType.Ownership, result.Ownership);
        addNewAction.SetActionData(ActionDataType.OwnerHolder, result.OwnerHolder);
        addNewAction.IsSecondaryAddNew = true;
        addNewAction.PrimaryAsset = asset;

        // The parent is flagged before Store is awaited, so it stays flagged even if storing
        // throws.
        parentAction.PerformedSecondaryAction = true;

        var prefs = IoC.Resolve<IPreferencesManager>();
        await addNewAction.Store(prefs.AuthenticationSession, prefs.ServerConfig);
        adapter.PlaySound(Sound.RecordSaveSucceeded);
    }
}
