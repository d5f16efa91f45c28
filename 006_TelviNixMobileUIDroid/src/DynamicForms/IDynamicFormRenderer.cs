/*
 * Contract for drawing one dynamic form field with the given render parameters.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public interface IDynamicFormRenderer
{
    void Render(DynamicFormField formField, RenderParameters renderParameters);
}
