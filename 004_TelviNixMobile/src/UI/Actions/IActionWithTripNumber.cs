/*
 * Extends the action contract with a trip number that callers can both read and assign.
 */
namespace TelviNix.Mobile.UI.Actions
{
    public interface IActionWithTripNumber : IAction
    {
        string TripNumber { get; set; }
    }
}
