/*
 * Carries a dynamic form together with the view it is referenced from and a display index.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DynamicFormOptions : IControllerOptions
{
    public MobileViews ReferenceView { get; set; }
    public DynamicForm Form { get; set; }
    public int DisplayIndex { get; set; }
}
