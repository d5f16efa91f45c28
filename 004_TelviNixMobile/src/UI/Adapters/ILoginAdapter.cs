namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Provides access to platform-specific view behaviors to Login view-specific business logic.
/// </summary>
public interface ILoginAdapter : IAdapter
{
    Action? OpenForgotPassword { set; }
    Action? UsernameTextChanged { set; }
    /// <summary>
    /// The only readable field, so the logic reads the typed username from here.
    /// </summary>
    string? Username { get; set; }
    bool CanLogin { set; }
    /// <summary>
    /// Only marks the environment visually; EnvironmentInfo holds the text.
    /// </summary>
    bool DisplayEnvironmentAsNonProduction { set; }
    Func<Task>? Login { set; }
    /// <summary>
    /// Separate from Login, so the keyboard's activate action can take its own path.
    /// </summary>
    Func<Task>? LoginActivate { set; }
    Func<Task>? OpenSettings { set; }
    string? EnvironmentInfo { set; }
}
