namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Dynamic tags are used in conjunction with a TemplateDocument instance and will be looked up by:
/// {FORMFIELD::FormFieldId}.
/// </summary>
public class DynamicFormFieldTemplateTag : TemplateTag, IDynamicFormFieldTemplateTag
{
    /// <summary>
    /// Identifies the form field whose value fills this tag.
    /// </summary>
    public int FormFieldId { get; set; }
}
