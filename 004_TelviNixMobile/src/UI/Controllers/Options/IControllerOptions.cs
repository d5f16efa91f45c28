namespace TelviNix.Mobile.UI.Controllers.Options
{
    /// <summary>
    /// Marks the options a screen is opened with; the navigation provider hands them to the
    /// screen's controller.
    /// </summary>
    public interface IControllerOptions
    {
    }
}
