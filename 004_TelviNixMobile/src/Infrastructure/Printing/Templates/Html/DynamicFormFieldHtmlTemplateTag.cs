/*
 * Tag typed DynamicFormField that carries the form field id. The id is part of its identity
 * string, so each field gets its own mapping key.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public class DynamicFormFieldHtmlTemplateTag : HtmlTemplateTag, IDynamicFormFieldTemplateTag
{
    #region Properties

    public int FormFieldId { get; set; }

    #endregion Properties

    #region Constructors

    public DynamicFormFieldHtmlTemplateTag(int formFieldId)
    {
        this.FormFieldId = formFieldId;
        TagType = TemplateTagTypes.DynamicFormField;
    }
    #endregion Constructors

    public override string ToString()
    {
        return base.ToString() + "DFF:" + this.FormFieldId;
    }
}
