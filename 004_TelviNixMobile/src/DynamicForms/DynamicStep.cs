/*
 * A workflow step is a reference form id paired with its display condition.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.DynamicForms;

public class DynamicStep
{
    public int ReferenceFormId { get; set; }
    public DynamicFormDisplayCondition Condition { get; set; }
}
