using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.DynamicForms;

/// <summary>
/// One workflow JSON entry. A null ActionId matches any action, and Condition Both matches Pre and
/// Post.
/// </summary>
public class DynamicWorkflowConfig
{
    public MobileViews View { get; set; }
    public int? ActionId { get; set; }
    public DynamicFormDisplayCondition? Condition { get; set; }
    public DynamicStep[] Steps { get; set; }
}
