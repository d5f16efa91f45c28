/*
 * Renders a week-and-year field as a tappable text. A tap opens a picker dialog whose result is
 * written to the field and shown again. A scan icon, shown only for fields that support scanning,
 * fills the value from a scan. When voice entry is on, a voice controller is registered that can
 * open the same picker, dismiss it or set the value directly. Every path that changes Value then
 * refreshes the text from ValueFormatted. One shared tag lets the dismiss action find the dialog
 * that the open action showed.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class WeekYearRenderer : IDynamicFormRenderer
{
    /// <summary>
    /// The same tag is used to show the picker and to look it up again for dismissal.
    /// </summary>
    private const string weekYearPickerTag = "weekYearPicker";

    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderWeekYear(renderParameters.Context, formField.CastAs<WeekYearDateEntryFormField>(), renderParameters);
    }

    private void RenderWeekYear(BaseActivity context, WeekYearDateEntryFormField formField, RenderParameters renderParameters)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.GoalPageDatePicker, null);
        var weekYearTextView = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.DateText);
        var labelControl = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.DateLabel);

        labelControl.Text = formField.Label;
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Required).SetVisibility(formField.IsRequired);
        var findLocationImageView = view.FindViewById<ImageView>(TelviNix.Mobile.UI.Droid.Resource.Id.FindLocationImage);
        if (formField.SupportsScanning)
        {
            // The text is refreshed only when the scan reports it set a value.
            findLocationImageView.Click += async (_, _) =>
            {
                 if (await formField.SetWeekYearFromScan(context))
                 {
                     weekYearTextView.Text = formField.ValueFormatted;
                 }
            };
            findLocationImageView.SetVisibility(true);
        }
        else
        {
            findLocationImageView.SetVisibility(false);
        }

        // The current value is shown once at render time, before any picker or scan runs.
        weekYearTextView.Text = formField.ValueFormatted;

        // Kept as one action so both the text tap and the voice controller open an identical
        // picker. Each call reads the field's current Value as the starting point.
        Action openPicker = () =>
        {
            var initialValue = formField.Value;
            var picker = new WeekYearPickerFragment(
                formField.Label,
                initialValue,
                value =>
                {
                    formField.Value = value;
                    weekYearTextView.Text = formField.ValueFormatted;
                },
                formField.MinimumDate,
                formField.MaximumDate,
                !formField.IsRequired,
                formField.BarcodePrefix);
            picker.Show(context.SupportFragmentManager, weekYearPickerTag);
        };

        weekYearTextView.Click += (_, _) =>
        {
            openPicker();
        };
            
        renderParameters.Root.AddView(view);

        // Add for voice entry
        if (renderParameters.IsVoiceEntryEnabled)
        {
            // If no picker with this tag is showing, the cast yields null and the ?. skips the
            // dismiss.
            Action dismiss = 
                () => (context.SupportFragmentManager.FindFragmentByTag(weekYearPickerTag) as AppCompatDialogFragment)
                    ?.DismissAllowingStateLoss();

            // The controller gets the same date bounds, the shared open and dismiss actions, and a
            // result handler that updates the field exactly as the picker callback does.
            var pickerController = new VoiceEntryEnabledWeekYearPicker(
                weekYearTextView,
                formField.MinimumDate,
                formField.MaximumDate,
                openPicker,
                dismiss,
                result => {
                    formField.Value = result;
                    weekYearTextView.Text = formField.ValueFormatted;
                });
            // The label and controller are registered under the field's label, with week-year
            // validation.
            renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(new VoiceEntryEnabledTextFieldLabel(labelControl), pickerController, VoiceEntryFieldValidationTypes.DateWeekYear));
        }
    }
}
