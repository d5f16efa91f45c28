/*
 * Gives the available sub-action options and the sub-actions selected at the start.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class EditSubActionGroupOptions : IControllerOptions
{
    public List<SubActionOption> AvailableOptions { get; set; }
    public List<SubAction> InitialSelections { get; set; }
}
