/*
 * Finds the dynamic forms for a reference form, given by id or by view, under a display condition,
 * or fetches one form by its own id.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IDynamicFormRepository
{
    IEnumerable<DynamicForm> GetFormsFor(int referenceFormId, DynamicFormDisplayCondition condition);
    IEnumerable<DynamicForm> GetFormsFor(MobileViews referenceFormView, DynamicFormDisplayCondition condition);
    DynamicForm GetForm(int formId);
}
