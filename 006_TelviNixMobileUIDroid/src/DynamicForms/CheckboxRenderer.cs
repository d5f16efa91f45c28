using Android.Widget;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

/// <summary>
/// Renders a check box field; checking or unchecking writes straight to the field.
/// </summary>
public class CheckboxRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        var field = formField.CastAs<CheckBoxFormField>();
        var view = renderParameters.Context.LayoutInflater.Inflate(Resource.Layout.render_check_box, null);

        var checkBox = view.FindViewById<CheckBox>(Resource.Id.check_box_value);
        checkBox.Text = field.Label;
        checkBox.Checked = field.Checked;
        checkBox.CheckedChange += (_, args) => field.Checked = args.IsChecked;
        view.FindViewById<TextView>(Resource.Id.check_box_required).SetVisibility(field.IsRequired);

        renderParameters.Root.AddView(view);
    }
}
