namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Dynamic tags are used in conjunction with a TemplateDocument instance and will be looked up by:
/// {LOGO}.
/// </summary>
public class LogoTemplateTag : ImageTemplateTag
{
    /// <summary>
    /// Must match the LOGO tag name used to look up this tag.
    /// </summary>
    public override string TextOnlyPlaceholder => "{LOGO}";
}
