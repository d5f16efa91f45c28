/*
 * Picks which dynamic forms a view shows before or after its main step, and checks whether a
 * step's current form is still the best match. Forms come from two sources: those reached through
 * the steps of the matching workflow config entry, and those tied directly to the view. The two
 * sets are merged and their duplicates removed.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.DynamicForms;

public static class DynamicWorkflow
{
    public static IEnumerable<DynamicForm> GetFormsToAddAfter(MobileViews view, int actionId)
    {
        var listOfFormLists = GetFormsByReferenceFormId(view, actionId, DynamicFormDisplayCondition.Post);
        listOfFormLists.AddRange(GetFormsByMobileView(view, DynamicFormDisplayCondition.Post));
        // Distinct uses DynamicForm's default equality, so a form reached from both sources
        // appears only once.
        return listOfFormLists.Distinct();
    }

    public static IEnumerable<DynamicForm> GetFormsToAddBefore(MobileViews view, int actionId)
    {
        var listOfFormLists = GetFormsByReferenceFormId(view, actionId, DynamicFormDisplayCondition.Pre);
        listOfFormLists.AddRange(GetFormsByMobileView(view, DynamicFormDisplayCondition.Pre));
        return listOfFormLists.Distinct();
    }

    private static List<DynamicForm> GetFormsByReferenceFormId(MobileViews view, int actionId,
        DynamicFormDisplayCondition displayCondition)
    {
        var mapped = MapMobileViewToDynamicSteps(view, displayCondition, actionId);
        var repo = IoC.Resolve<IDynamicFormRepository>();
        var list = new List<DynamicForm>();
        foreach (var step in mapped) list.AddRange(repo.GetFormsFor(step.ReferenceFormId, step.Condition));

        return list;
    }

    private static IEnumerable<DynamicForm> GetFormsByMobileView(MobileViews view,
        DynamicFormDisplayCondition displayCondition)
    {
        var repo = IoC.Resolve<IDynamicFormRepository>();
        return repo.GetFormsFor(view, displayCondition);
    }

    private static IEnumerable<DynamicStep> MapMobileViewToDynamicSteps(MobileViews view,
        DynamicFormDisplayCondition condition, int actionId)
    {
        var workflowRepo = IoC.Resolve<IWorkflowRepository>();
        // Each quoted {currentCondition} placeholder in the JSON is replaced with the requested
        // condition before the JSON is deserialized.
        var json = workflowRepo.ReadDynamicWorkflowJson()
            .Replace("\"{currentCondition}\"", "\"{0}\"".FormatUsing(condition));
        // An entry matches when its Condition equals the requested condition or is Both, and its
        // ActionId is absent, equal to actionId, or the generic range start with actionId in that
        // range. SingleOrDefault throws if more than one entry matches.
        var workflowSpecification = json.DeserializeToObject<IEnumerable<DynamicWorkflowConfig>>().SingleOrDefault(c =>
            c.View == view && (c.Condition == condition || c.Condition == DynamicFormDisplayCondition.Both) &&
            (!c.ActionId.HasValue ||
             c.ActionId.Value == actionId || IsGenericActionRange(c.ActionId.Value, actionId)));
        // When no entry matches, there are no steps, so only the view-level forms remain.
        return workflowSpecification != null
            ? workflowSpecification.Steps
            : Enumerable.Empty<DynamicStep>();
    }

    private static bool IsGenericActionRange(int dynamicActionId, int currentActionId)
    {
        // A config ActionId of GenericActionRangeStart matches any action that MobileActionId
        // counts as in the generic range.
        return dynamicActionId == MobileActionId.GenericActionRangeStart && MobileActionId.IsGenericActionRange(currentActionId);
    }

    /// <summary>
    /// A step is valid only if its DynamicForm ties for the highest SpecificityScore among the
    /// possible forms valid for the action. For example, with valid scores 2, 5 and 5, a step form
    /// scoring 5 passes and one scoring 2 fails.
    /// </summary>
    public static bool IsDynamicFormStepValid(WorkflowStep step, BaseAction action)
    {
        // A null or empty list of possible forms leaves nothing to compare against, so the step is
        // invalid.
        if (step.PossibleDynamicForms == null || step.PossibleDynamicForms.None()) return false;
        if (step.DynamicForm.IsNotValidFor(action)) return false;

        var validForms = step.PossibleDynamicForms.Where(f => f != null && f.IsValidFor(action)).ToList();
        if (validForms.None()) return false;

        var maxScore = validForms.Max(c => c.SpecificityScore);
        return validForms.Any(c => c.SpecificityScore == maxScore && c.Equals(step.DynamicForm));
    }
}
