/*
 * Renders a full-date field as a tappable text that shows the formatted value, with a scan button
 * that appears only when scanning is supported. Tapping the text opens a DatePickerFragment whose
 * callback stores the date and refreshes the text. With voice entry enabled, the same text view is
 * wrapped in a voice-driven date picker that reuses this open action, closes the dialog by looking
 * it up through the shared fragment tag, and writes results the same way. That wrapper is
 * registered under the field label with Date validation.
 */
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    public class FullDateRenderer : IDynamicFormRenderer
    {
        /// <summary>
        /// One tag is used for Show and for FindFragmentByTag, so the voice close action finds a
        /// dialog whether it was opened by a tap or by voice.
        /// </summary>
        const string datePickerTag = "datePicker";
        public void Render(DynamicFormField formField, RenderParameters renderParameters)
        {
            // The factory sends only FullDateEntryFormField instances here; any other type gives
            // null from the as cast.
            RenderFullDate(renderParameters.Context, formField as FullDateEntryFormField, renderParameters);
        }

        private void RenderFullDate(BaseActivity context, FullDateEntryFormField formField, RenderParameters renderParameters)
        {
            var fullDateEntryView = context.LayoutInflater.Inflate(Resource.Layout.render_full_date_entry, null);
            var entryValue = fullDateEntryView.FindViewById<TextView>(Resource.Id.full_date_entry_value);

            var labelControl = fullDateEntryView.FindViewById<TextView>(Resource.Id.full_date_entry_prompt);
            labelControl.Text = formField.Label;

            fullDateEntryView.FindViewById<TextView>(Resource.Id.full_date_entry_is_required).SetVisibility(formField.IsRequired);

            var scanMonthYearBtn = fullDateEntryView.FindViewById<ImageView>(Resource.Id.full_date_entry_scan_button);
            if (formField.SupportsScanning)
            {
                // The text is refreshed only when SetDateTimeFromScan reports success, so a failed
                // or cancelled scan leaves the displayed date as it was.
                scanMonthYearBtn.Click += async (sender, args) =>
                {
                    if (await formField.SetDateTimeFromScan(context))
                    {
                        entryValue.Text = formField.ValueFormatted;
                    }
                };

                scanMonthYearBtn.SetVisibility(true);
            }
            else
            {
                scanMonthYearBtn.SetVisibility(false);
            }

            entryValue.Text = formField.ValueFormatted;

            Action openPicker = () =>
            {
                // An empty field opens the picker at the current date and time. The field is
                // written only inside the callback, and the minimum, maximum and barcode prefix
                // come from the field.
                DatePickerFragment pickerFragment = new DatePickerFragment(
                    formField.Label,
                                   formField.Value ?? DateTime.Now,
                                   (date) =>
                                   {
                                       formField.Value = date;
                                       entryValue.Text = formField.ValueFormatted;
                                   },
                                   formField.MinimumDate,
                                   formField.MaximumDate,
                                   formField.BarcodePrefix);

                pickerFragment.Show(context.SupportFragmentManager, datePickerTag);
            };

            // Each tap builds and shows a new fragment instance.
            entryValue.Click += (sender, args) => openPicker();

            renderParameters.Root.AddView(fullDateEntryView);

            if (renderParameters.IsVoiceEntryEnabled)
            {
                // Nothing happens if no fragment carries the tag or it is not an
                // AppCompatDialogFragment; DismissAllowingStateLoss still dismisses after the
                // activity has saved its state.
                Action closePicker = () =>
                {
                    (context.SupportFragmentManager.FindFragmentByTag(datePickerTag) as AppCompatDialogFragment)?.DismissAllowingStateLoss();
                };

                var voiceEnabledFullDateEntry = new VoiceEntryEnabledDatePicker(
                    entryValue,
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
                        entryValue.Text = formField.ValueFormatted;
                    });

                // The field label is the dictionary key, so Add throws if two fields on the same
                // form share a label.
                renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(
                    new VoiceEntryEnabledTextFieldLabel(labelControl),
                    voiceEnabledFullDateEntry,
                    Mobile.Models.VoiceEntryFieldValidationTypes.Date));
            }
        }
    }
}
