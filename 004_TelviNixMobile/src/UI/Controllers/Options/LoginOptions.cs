/*
 * Carries three flags for the login controller: user expired, user locked out, and databases
 * installed under another app version.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class LoginOptions : IControllerOptions
    {
        public bool UserExpired { get; set; }

        public bool UserLockedOut { get; set; }

        public bool DatabasesWereInstalledWithDifferentAppVersion { get; set; }
    }
}
