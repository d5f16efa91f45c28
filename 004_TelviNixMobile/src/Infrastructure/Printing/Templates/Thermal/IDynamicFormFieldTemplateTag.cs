/*
 * Marks a thermal template tag as bound to a dynamic form field by its id.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    public interface IDynamicFormFieldTemplateTag
    {
        int FormFieldId { get; set; }
    }
}
