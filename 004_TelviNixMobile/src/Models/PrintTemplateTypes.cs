namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the different types of PrintTemplates
    /// </summary>
    public enum PrintTemplateTypes
    {
        /// <summary>
        /// Says whether a template is rendered for a thermal printer or as HTML.
        /// </summary>
        Thermal = 0,
        Html = 1,
    }
}
