/*
 * A template tag bound to one dynamic form field through its numeric id.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

using DeliveryReceipts;
using ReceiptPrinting;

public class DynamicFormFieldHtmlTemplateTag : HtmlTemplateTag, IDynamicFormFieldTemplateTag
{
    #region Properties

    public int FormFieldId { get; set; }


    #endregion
    #region Construction
    public DynamicFormFieldHtmlTemplateTag(int formFieldId)
    {
        FormFieldId = formFieldId;
        TagType = TemplateTagTypes.DynamicFormField;
    }

    #endregion

    /// <summary>
    /// Serves as the grouping key in GetTagMapping, so each form field id gets its own entry.
    /// </summary>
    public override string ToString()
    {
        return base.ToString() + "DFF:" + this.FormFieldId;
    }
}
