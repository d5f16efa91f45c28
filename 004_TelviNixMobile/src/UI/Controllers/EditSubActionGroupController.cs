/*
 * Shows a modal list of sub-action options and toggles their sub-actions on the current action as
 * the user selects them. Changes go straight to AppData.CurrentAction. Cancel and Done both only
 * dismiss the modal, so selections already applied stay in place.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class EditSubActionGroupController : BaseModalController<IEditSubActionGroupAdapter, EditSubActionGroupController>
{
    /// <summary>
    /// Holds the options passed to the constructor; only AvailableOptions is read.
    /// </summary>
    private EditSubActionGroupOptions epl;

    public static void Create( IEditSubActionGroupAdapter adapter, EditSubActionGroupOptions options ) => new EditSubActionGroupController( adapter, options );

    public EditSubActionGroupController( IEditSubActionGroupAdapter adapter, EditSubActionGroupOptions options ) : base( adapter )
    {
        this.epl = options;
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.SubActionOptions = epl.AvailableOptions.ToList();

        Adapter.OptionSelectionChanged = OptionSelectionChanged;
        Adapter.Cancel = Adapter.CancelAndDismiss;
        Adapter.Done = Adapter.CancelAndDismiss;
    }

    internal static void OptionSelectionChanged( SubActionOption subActionOption )
    {
        var action = AppData.CurrentAction;
        // A group is deselected only when all of its children are already selected. Otherwise,
        // tapping it adds the group's missing sub-actions.
        if( ShouldDeselect( subActionOption ) )
        {
            action.SelectedSubActions.RemoveOption( subActionOption );
        }
        else
        {
            // Except skips sub-actions that are already selected, so none are added twice.
            action.SelectedSubActions.AddRange( subActionOption.SubActions.Except(action.SelectedSubActions) );
        }

    }

    private static bool ShouldDeselect( SubActionOption subActionOption )
    {
        return subActionOption.IsSubActionGroup ?
            subActionOption.ChildOptions.All( option => option.IsSelected ) :
            AppData.CurrentAction.SelectedSubActions.IncludesOption( subActionOption );
    }
}
