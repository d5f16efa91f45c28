/*
 * Lets the user list up to four valves on a make-bundle or make-pack action, each added or edited
 * through the CollectValveDetails secondary workflow. On start and whenever the network returns,
 * it fetches the valve types that are valid for the action. It then marks each valve's type as
 * valid or invalid and recomputes the instructions, the add button and the Continue state. Every
 * change to the valve list is saved to crash recovery before the list is redisplayed in
 * valve-number order. Continue depends on the device-config minimum valve count, a successful
 * valid-type query and all valves being valid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class EditValvesController : BaseActionController<IEditValvesAdapter, BaseMakeBundleOrPackAction, EditValvesController>
{
    private readonly DeviceConfig deviceConfig;
    private readonly INavigationProvider navigationProvider;
    private readonly ValveTypesService valveTypesService;
    private ValidValveTypesQueryResult validValveTypesQueryResult;
    private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
    private CustomAssetInfoType valveMakeDateCustomAssetInfoType;

    public EditValvesController( IEditValvesAdapter adapter ) : base( adapter )
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        navigationProvider = IoC.Resolve<INavigationProvider>();
        valveTypesService = IoC.Resolve<ValveTypesService>();
        customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.AddValve = AddValve;
        Adapter.EditValve = OnClick;
        Adapter.OnSelectionChanged = SetContextMenu;
        Adapter.CancelSelections = DeselectAll;
        Adapter.DeleteSelections = DeleteSelected;

        // The custom asset info type fetched with id 110 supplies the make-date format string
        // passed to the details workflow. If that type is null, no format string is sent.
        valveMakeDateCustomAssetInfoType = customAssetInfoTypeRepository.Get( 110 );

        await GetValidValveTypesForAssetClassification();
        DisplayValves();
        SetContextMenu();
        Validate();
    }

    private void DisplayValves()
    {
        DeselectAll();
        Adapter.EnteredValves = Action.Valves.OrderBy( v => v.ValveNumber );
    }

    private int ValveCount => Action.Valves.Count;

    private async Task OnClick( ValveEntry valveEntry )
    {
        await AddValve( valveEntry );
    }

    private void DeselectAll()
    {
        Adapter.DeselectAll();
        Validate();
    }

    private Task DeleteSelected()
    {
        // Rebuilds the list without the selected valves, so the selection is read here before
        // DisplayValves clears it.
        Action.Valves = Action.Valves.Except( Adapter.SelectedValves ).ToList();

        SaveCrashRecovery( AppData.CurrentAction as PersistedAction );

        DisplayValves();
        SetContextMenu();
        Validate();

        return Task.CompletedTask;
    }
    
    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        SetContextMenu();
        Validate();
    }
    
    private void SetContextMenu()
    {
        Adapter.ShowContextMenu = Adapter.SelectedValves.HasItems();
    }

    private async Task GetValidValveTypesForAssetClassification()
    {
        // The query is repeated only when it has never run or last failed. A successful result is
        // kept for the controller's lifetime.
        if( validValveTypesQueryResult == null || validValveTypesQueryResult.Failure )
        {
            await Adapter.ShowProgressIndicatorFor( async () =>
                validValveTypesQueryResult = await valveTypesService.GetValidValveTypesFor( Action ) );
        }
    }

    private string GetInstructions()
    {
        if( validValveTypesQueryResult == null )
        {
            return LocalizableStrings.ErrorRetrievingValidValveTypes;
        }

        if( validValveTypesQueryResult.Failure )
        {
            return validValveTypesQueryResult.ErrorMessage;
        }

        return Action.AllValvesAreValid ?
            LocalizableStrings.EditValvesInstructionsX0.FormatUsing( ValveCount ) :
            LocalizableStrings.WarningOneOrMoreValvesAreInvalid;
    }

    private void SetValveTypeValidity( ValveEntry valveEntry )
    {
        // A valve with no type is never flagged. A valve with a type is flagged when no valid type
        // matches it.
        valveEntry.HasInvalidValveType = valveEntry.ValveType != null && validValveTypesQueryResult.ValidValveTypes.None( caio =>
            caio.MatchesValue( valveEntry.ValveType ) );
    }

    private async Task AddValve()
    {
        await AddValve( null );
    }

    private async Task AddValve(ValveEntry valveEntry)
    {
        // Adding a new valve stops at four, but editing an existing valve is allowed at any count.
        if( ValveCount >= 4 && valveEntry == null) return;

        // The workflow receives a clone of the selected valve. The listed entry is replaced only
        // after a non-null result comes back.
        var parameters = new CollectValveDetailsOptions { SelectedValve = valveEntry?.Clone(), ValidValveTypes = validValveTypesQueryResult.ValidValveTypes.ToList(), ValveMakeDateFormatString = valveMakeDateCustomAssetInfoType?.FormatString };

        var result = await navigationProvider.StartSecondaryWorkflow<ValveEntry>( Adapter, SecondaryWorkflowType.CollectValveDetails, parameters );

        if( result == null ) return;

        if( valveEntry != null )
        {
            // Editing removes the old entry before adding the result, so an edit replaces the
            // valve rather than duplicating it.
            Action.Valves.Remove( valveEntry );
        }

        // A result with no number takes the lowest free slot, with the edited valve's own number
        // already freed; for example, with valves 1 and 3 present, it gets 2.
        if( result.ValveNumber == 0 )
        {
            result.ValveNumber = GetLowestMissingValveNumber();
        }

        Action.Valves.Add( result );

        SaveCrashRecovery( AppData.CurrentAction as PersistedAction );

        await GetValidValveTypesForAssetClassification();
        DisplayValves();
        Validate();
    }
    
    private int GetLowestMissingValveNumber()
    {
        for( var i = 1; i <= 4; i++)
        {
            if( Action.Valves.None( v => v.ValveNumber == i ) )
            {
                return i;
            }
        }

        // Zero is returned only when numbers 1 through 4 are all taken.
        return 0;
    }

    private void Validate()
    {
        if( validValveTypesQueryResult?.Success ?? false )
        {
            Action.Valves.Each( SetValveTypeValidity );
        }

        Adapter.Instructions = GetInstructions();

        Adapter.CanAddValve = ValveCount < 4 && Adapter.SelectedValves.None();

        // When the minimum is zero and no valves are entered, Continue is allowed even if the
        // valve-type query failed or never ran.
        if( deviceConfig.MinimumNumberOfValvesForMakePack == 0 && ValveCount == 0 )
        {
            Adapter.CanContinue = true;
        }
        else if( validValveTypesQueryResult?.Failure ?? true )
        {
            Adapter.CanContinue = false;
        }
        else
        {
            // Example: with a minimum of 2, two valid valves allow Continue, while one invalid
            // type blocks it.
            Adapter.CanContinue = ( ValveCount >= deviceConfig.MinimumNumberOfValvesForMakePack ) && Action.AllValvesAreValid;
        }
    }

    protected override void BeforeNext()
    {
        base.BeforeNext();
        // Clears any selection before moving on, which also revalidates the screen.
        DeselectAll();
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();
        await GetValidValveTypesForAssetClassification();
        DisplayValves();
        Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();
        // Offline, only validation is rerun, and the stored query result is kept.
        Validate();
    }
}
