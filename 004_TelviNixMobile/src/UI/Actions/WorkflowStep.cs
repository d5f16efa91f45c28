using System.Collections.Generic;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// One screen of an action's workflow. A dynamic form step names the form and the configured view
/// it was placed around.
/// </summary>
public class WorkflowStep
{
    public MobileViews View { get; set; }

    /// <summary>
    /// The configured step a dynamic form was inserted before or after.
    /// </summary>
    public MobileViews ReferenceView { get; set; }

    public DynamicForm DynamicForm { get; set; }

    /// <summary>
    /// All forms placed on the same side of the reference view; the most specific valid one is shown.
    /// </summary>
    public List<DynamicForm> PossibleDynamicForms { get; set; }

    public bool IsDynamicForm => View == MobileViews.DynamicForm;
}
