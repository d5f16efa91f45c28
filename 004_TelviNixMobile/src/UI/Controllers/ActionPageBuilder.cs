/*
 * Builds a home page model from a mobile action page, laying its actions out as a list whose index
 * matches each action's page position and filling unused positions with the shared empty action.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

internal class ActionPageBuilder
{
    public HomeActionPage BuildHomeActionPage(MobileActionPage page)
        => new HomeActionPage
        {
            PageTitle = page.Name,
            Actions = BuildActionListWithPlaceholders(page.Actions)
        };

    private List<MobileAction> BuildActionListWithPlaceholders(List<MobileAction> actions)
    {
        if (actions.None()) return new List<MobileAction>();

        // For example, positions 0 and 2 give a range of 0 to 2 and the list [action0,
        // EmptyAction, action2].
        return Enumerable
            .Range(0, actions.Max(a => a.PagePosition) + 1) // start from 0 not 1
            .Select(position => FindActionOrPlaceholder(actions, position))
            .ToList();
    }

    /// <summary>
    /// If several actions share a position, the first one in the list is used.
    /// </summary>
    private MobileAction FindActionOrPlaceholder(List<MobileAction> actions, int position)
        => actions.FirstOrDefault(a => a.PagePosition == position) ?? MobileAction.EmptyAction;
}
