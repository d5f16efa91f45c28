/*
 * Template tag that adds a settable Delimiter; it declares no constructors.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateTagWithDelimiter : TemplateTag
{
    #region Properties

    public string Delimiter { get; set; }

    #endregion Properties

    #region Constructors
    #endregion Constructors
}
