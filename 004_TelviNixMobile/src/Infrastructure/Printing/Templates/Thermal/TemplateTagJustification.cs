namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    /// <summary>
    /// Enumerates all valid justification types.
    /// </summary>
    public enum TemplateTagJustification
    {
        /// <summary>
        /// The numeric values are part of the contract, so keep them when adding new values.
        /// </summary>
        Left = 0,
        Right = 1,
        Center = 2
    }
}
