/*
 * Renders a month-and-year field using the full-date layout and its ids. A scan button appears
 * only when the field supports scanning. Tapping the text opens a MonthYearPickerFragment seeded
 * with the current value, and its callback stores the result and refreshes the text. With voice
 * entry enabled, a voice-driven month-year picker reuses the same open action, closes the dialog
 * through the shared tag, and writes results the same way; it is registered under the field label
 * with DateMonthYear validation.
 */
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class MonthYearRenderer : IDynamicFormRenderer
    {
        /// <summary>
        /// Shared by Show and FindFragmentByTag so the voice close action can find a dialog opened
        /// by tap or by voice.
        /// </summary>
        const string monthYearPickerTag = "monthYearPicker";
        public void Render(DynamicFormField formField, RenderParameters renderParameters)
        {
            // The factory routes only MonthYearDateEntryFormField instances here; any other type
            // gives null from the as cast.
            RenderMonthYear(renderParameters.Context, formField as MonthYearDateEntryFormField, renderParameters);
        }

        private void RenderMonthYear(BaseActivity context, MonthYearDateEntryFormField formField, RenderParameters renderParameters)
        {
            // This renderer reuses the full-date entry layout, so every control below is found by
            // its full_date_entry ids.
            var monthYearView = context.LayoutInflater.Inflate(Resource.Layout.render_full_date_entry, null);
            var monthYearValue = monthYearView.FindViewById<TextView>(Resource.Id.full_date_entry_value);
            
            var labelControl = monthYearView.FindViewById<TextView>(Resource.Id.full_date_entry_prompt);
            labelControl.Text = formField.Label;

            monthYearView.FindViewById<TextView>(Resource.Id.full_date_entry_is_required).SetVisibility(formField.IsRequired);

            var scanMonthYearBtn = monthYearView.FindViewById<ImageView>(Resource.Id.full_date_entry_scan_button);
            if (formField.SupportsScanning)
            {
                // The text is refreshed only when SetMonthYearFromScan returns true; on failure
                // the displayed value stays the same.
                scanMonthYearBtn.Click += async (sender, args) =>
                {
                    if (await formField.SetMonthYearFromScan(context))
                    {
                        monthYearValue.Text = formField.ValueFormatted;
                    }
                };

                scanMonthYearBtn.SetVisibility(true);
            }
            else
            {
                scanMonthYearBtn.SetVisibility(false);
            }

            monthYearValue.Text = formField.ValueFormatted;

            Action openPicker = () =>
            {
                // The value is read when the tap happens, not when the view is rendered, and is
                // passed as it is; unlike the full-date picker, there is no fallback to the
                // current date, so an empty field passes null.
                var originalValue = formField.Value;

                // Besides the date limits and barcode prefix, the picker gets true for optional
                // fields and false for required ones.
                MonthYearPickerFragment pickerFragment = new MonthYearPickerFragment(formField.Label,
                                                                                    originalValue,
                                                                                     (result) =>
                                                                                     {
                                                                                         formField.Value = result;

                                                                                         monthYearValue.Text = formField.ValueFormatted;

                                                                                     },
                                                                                     formField.MinimumDate,
                                                                                     formField.MaximumDate,
                                                                                     !formField.IsRequired,
                                                                                     formField.BarcodePrefix);

                pickerFragment.Show(context.SupportFragmentManager, monthYearPickerTag);
            };

            // Every tap creates and shows a new picker fragment.
            monthYearValue.Click += (sender, args) => openPicker();

            renderParameters.Root.AddView(monthYearView);

            if (renderParameters.IsVoiceEntryEnabled)
            {
                // Does nothing when no fragment has the tag or it is not an
                // AppCompatDialogFragment; DismissAllowingStateLoss also works after the activity
                // has saved its state.
                Action closePicker = () =>
                {
                    (context.SupportFragmentManager.FindFragmentByTag(monthYearPickerTag) as AppCompatDialogFragment)?.DismissAllowingStateLoss();
                };

                var voiceEnabledMonthYearPicker = new VoiceEntryEnabledMonthYearPicker(
                    monthYearValue,
                    formField.MinimumDate,
                    formField.MaximumDate,
                    openPickerAction: () =>
                    {
                        openPicker();
                    },
                    closePickerAction: () =>
                    {
                        closePicker();
                    },
                    resultAction: (result) =>
                    {
                        formField.Value = result;
                        monthYearValue.Text = formField.ValueFormatted;
                    });

                // Dictionary.Add is keyed by the label and throws if another field on the same
                // form already used that label.
                renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(
                    new VoiceEntryEnabledTextFieldLabel(labelControl),
                    voiceEnabledMonthYearPicker,
                    Mobile.Models.VoiceEntryFieldValidationTypes.DateMonthYear));
            }
        }
    }
}
