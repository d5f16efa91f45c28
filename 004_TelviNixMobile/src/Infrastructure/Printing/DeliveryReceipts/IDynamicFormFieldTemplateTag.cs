/*
 * Marks a template tag that is bound to a form field by its id.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts;

public interface IDynamicFormFieldTemplateTag
{
    int FormFieldId { get; set; }
}
