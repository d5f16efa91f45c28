using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

/// <summary>
///     A dynamic form field tag in the html template.
/// </summary>
public class DynamicFormFieldTemplateTag : HtmlTemplateTag
{
    /// <summary>
    ///     Create a new instance of the class <see cref="DynamicFormFieldTemplateTag" />.
    /// </summary>
    /// <param name="formFieldId">The id of the dynamic form field.</param>
    public DynamicFormFieldTemplateTag(int formFieldId)
    {
        this.FormFieldId = formFieldId;
        // The tag type is set here because the base class does not set it from the subclass.
        this.TagType = TemplateTagTypes.DynamicFormField;
    }

    /// <summary>
    ///     The id of the dynamic form field.
    /// </summary>
    public int FormFieldId { get; }

    /// <summary>
    ///     Return a string representation of the tag.
    /// </summary>
    /// <returns>A string representation of the object.</returns>
    public override string ToString()
    {
        // The field id is appended straight after the base text, for example "DFF:12" when the id
        // is 12.
        return base.ToString() + $"DFF:{this.FormFieldId}";
    }
}
