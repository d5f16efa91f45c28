/*
 * Password entry modal. Logic reads and writes the username and password, switches masking through
 * the password mode, and supplies login callbacks.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPasswordEntryAdapter : IModalAdapter
{
    Action? OpenForgotPassword { set; }
    Action? PasswordTextChanged { set; }
    Action? ToggleShowPassword { set; }
    /// <summary>
    /// The login callback is readable too, so logic can invoke the stored callback itself.
    /// </summary>
    Func<Task>? Login { get; set; }
    Func<Task>? LoginActivate { set; }
    PasswordMode PasswordMode { set; }
    string? Password { get; set; }
    string? ToggleShowPasswordText { set; }
    string Username { get; set; }
    bool CanLogin { set; }
}
