/*
 * Shows a read-only custom info property as a label and value row, using the same layout as the
 * asset property renderer. A field with no custom info type id shows a warning row in its place. A
 * missing value shows the localized "unknown" text in red. Unlike the asset renderer, there is no
 * check on the activity's action.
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

public class ReadOnlyCustomInfoPropertyRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderReadOnlyCustomInfoProperty(renderParameters.Context, formField.CastAs<ReadOnlyCustomInfoPropertyFormField>(), renderParameters.Root);
    }

    private void RenderReadOnlyCustomInfoProperty(BaseActivity context, ReadOnlyCustomInfoPropertyFormField formField, LinearLayout root)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.DetailPageReadOnlyCustomAssetProperty, null);
        var labelControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label);
        var valueControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Value);

        // A type id of 0 marks the field as not configured, so the warning row replaces the value.
        if (formField.CustomInfoTypeId == 0)
        {
            RenderMisconfiguredProperty(formField, view, labelControl, valueControl, root);
            return;
        }

        labelControl.Text = formField.Label;
        valueControl.Text = formField.FieldValue.ValueOr(LocalizableStrings.Unknown);

        // The red color separates a missing value from a real one, since both show as text.
        if (formField.FieldValue.DoesNotHaveValue())
        {
            valueControl.SetTextColor(Color.Red);
        }

        root.AddView(view);
    }

    /// <summary>
    /// The warning text names the field's label and Id, styled with the warning text appearance.
    /// </summary>
    private static void RenderMisconfiguredProperty(ReadOnlyCustomInfoPropertyFormField field, View view, TextView labelView, TextView valueView, LinearLayout root)
    {
        labelView.Text = "***Warning***";
        valueView.Text = "{0} (FIELD ID: {1}) does not have a custom info type id configured".FormatUsing(field.Label, field.Id);
        valueView.SetTextAppearance(TelviNix.Mobile.UI.Droid.Resource.Style.BaseTextAppearance_Warning_Default);
        root.AddView(view);
    }
}
