/*
 * Passes the username whose password is being entered into the controller.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class PasswordEntryOptions : IControllerOptions
    {
        public string Username { get; set; }
    }
}
