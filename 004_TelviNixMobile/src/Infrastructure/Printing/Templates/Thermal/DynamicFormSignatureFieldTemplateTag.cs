namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Dynamic tags are used in conjunction with a TemplateDocument instance and will be looked up by:
/// {FORMFIELDSIGNATURE::FormFieldId}.
/// </summary>
public class DynamicFormSignatureFieldTemplateTag : SignatureTemplateTag, IDynamicFormFieldTemplateTag
{
    public int FormFieldId { get; set; }

    /// <summary>
    /// Keeps the field id in the text receipt so each signature placeholder can be told apart.
    /// </summary>
    public override string TextOnlyPlaceholder => $"{{FORMFIELDSIGNATURE::{FormFieldId}}}";
}
