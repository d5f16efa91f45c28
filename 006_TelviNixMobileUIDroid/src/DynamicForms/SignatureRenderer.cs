/*
 * Renders a signature field as a label, a required marker and a signature component. The component
 * gets the tap prompt, any stored signature data and the field's Id. Nothing here writes a
 * signature back to the field.
 */
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class SignatureRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderSignature(renderParameters.Context, formField.CastAs<SignatureFormField>(), renderParameters.Root);
    }

    private void RenderSignature(BaseActivity context, SignatureFormField formField, LinearLayout root)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.GoalPageSignature, null);

        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label).Text = formField.Label;
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Required).SetVisibility(formField.IsRequired);
        var signatureComponent = view.FindViewById<SignatureComponent>(TelviNix.Mobile.UI.Droid.Resource.Id.Signature);
        signatureComponent.PromptText = LocalizableStrings.TapHereToSign;
        signatureComponent.SignatureData = formField.SignatureData;
        // The field Id is handed to the component rather than the field itself.
        signatureComponent.SignatureFormFieldId = formField.Id;
            
        root.AddView(view);
    }
}
