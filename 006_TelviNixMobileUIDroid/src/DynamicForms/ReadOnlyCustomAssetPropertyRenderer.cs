/*
 * Shows a read-only custom asset property as a label and value row. If the screen is an action
 * activity whose action does not have a single asset, nothing is rendered. A field with no custom
 * asset info type id gets a warning row instead. A missing value is shown as the localized
 * "unknown" text in red.
 */
using Android.Graphics;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;
using static TelviNix.Mobile.Extensions.StringExtensions;
using TelviNix.Mobile.Localization;
using Android.Views;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class ReadOnlyCustomAssetPropertyRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderReadOnlyCustomAssetProperty(renderParameters.Context, formField.CastAs<ReadOnlyCustomAssetPropertyFormField>(), renderParameters.Root);
    }

    private void RenderReadOnlyCustomAssetProperty(BaseActivity context, ReadOnlyCustomAssetPropertyFormField formField, LinearLayout root)
    {
        // If the context is not an action activity, the cast gives null and rendering goes on.
        var actionActivity = context as BaseActionActivity;
        if (actionActivity is not null && !actionActivity.Action.HasSingleAsset)
        {
            return;
        }

        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.DetailPageReadOnlyCustomAssetProperty, null);
        var labelControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label);
        var valueControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Value);

        // A type id of 0 means the field is not configured. It reuses the same inflated view to
        // show a warning rather than the value.
        if (formField.CustomAssetInfoTypeId == 0)
        {
            RenderMisconfiguredAssetProperty(formField, view, labelControl, valueControl, root);
            return;
        }

        labelControl.Text = formField.Label;
        valueControl.Text = formField.FieldValue.ValueOr(LocalizableStrings.Unknown);

        // Red text marks that the "unknown" shown comes from a missing value, not from real data.
        if (formField.FieldValue.DoesNotHaveValue())
        {
            valueControl.SetTextColor(Color.Red);
        }

        root.AddView(view);
    }

    /// <summary>
    /// The warning names the field. A field labelled "Serial" with Id 7 reads "Serial (FIELD ID: 7)
    /// does not have a custom asset info type id configured".
    /// </summary>
    private static void RenderMisconfiguredAssetProperty(ReadOnlyCustomAssetPropertyFormField field, View view, TextView labelView, TextView valueView, LinearLayout root)
    {
        labelView.Text = "***Warning***";
        valueView.Text = "{0} (FIELD ID: {1}) does not have a custom asset info type id configured".FormatUsing(field.Label, field.Id);
        valueView.SetTextAppearance(TelviNix.Mobile.UI.Droid.Resource.Style.BaseTextAppearance_Warning_Default);
        root.AddView(view);
    }
}
