/*
 * Four choices for a modal menu's options: cancel, cancel and done, done, or none.
 */
namespace TelviNix.Mobile.UI.Droid.Activities
{
    public enum ModalMenuOptions
    {
        Cancel,
        CancelAndDone,
        Done,
        None
    }
}
