using Android.Widget;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class PageCopyRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        // The view is inflated without a parent and attached to the root below.
        var view = renderParameters.Context.LayoutInflater?.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.PageCopy, null);
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.PageCopyLabel).Text = formField.Label;

        renderParameters.Root.AddView(view);
    }
}
