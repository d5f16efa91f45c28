using Android.Text;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.DynamicForms
{
    /// <summary>
    /// Shared rendering of text box fields: a label with the required marker, the text field (every
    /// edit is written to the form field), a scan button for fields that accept scans, and the hidden
    /// unit of measure views that the decimal renderer shows.
    /// </summary>
    public abstract class BaseTextBoxRenderer : IDynamicFormRenderer
    {
        /// <summary>
        /// True when the field takes only decimal numbers.
        /// </summary>
        protected abstract bool LimitToDecimal { get; }

        protected abstract View CreateView(DynamicFormField formField, RenderParameters renderParameters);

        public void Render(DynamicFormField formField, RenderParameters renderParameters)
        {
            renderParameters.Root.AddView(CreateView(formField, renderParameters));
        }

        protected View CreateTextBoxView(BaseActivity context, TextBoxFormField formField, RenderParameters renderParameters)
        {
            var view = context.LayoutInflater.Inflate(Resource.Layout.render_text_box, null);
            var labelControl = view.FindViewById<TextView>(Resource.Id.text_box_label);
            labelControl.Text = formField.Label;
            view.FindViewById<TextView>(Resource.Id.text_box_required).SetVisibility(formField.IsRequired);
            view.FindViewById<TextView>(Resource.Id.text_box_suffix).SetTextAndVisibility(formField.Suffix);

            var editText = view.FindViewById<EditText>(Resource.Id.text_box_value);
            if (LimitToDecimal)
            {
                editText.LimitToDecimal(new DecimalPrecision(18, 10));
            }
            else if (formField.KeypadAction == KeypadActions.Numeric)
            {
                editText.InputType = InputTypes.ClassNumber;
            }

            if (formField.HasMaxLength)
            {
                editText.SetFilters(editText.GetFilters().Append(new InputFilterLengthFilter(formField.MaxLength)).ToArray());
            }

            // Calculated fields show their result and cannot be typed in.
            editText.Enabled = formField is not CalculatedFormField;
            editText.Text = formField.Value;
            editText.SetCursorAtEnd();
            editText.AfterTextChanged += (_, _) => formField.Value = editText.Text;

            var scanButton = view.FindViewById<ImageView>(Resource.Id.text_box_scan);
            scanButton.SetVisibility(formField.SupportsScanning);
            if (formField.SupportsScanning)
            {
                Action<string> setScannedValue = value =>
                {
                    formField.SetScannedValue(value);
                    editText.Text = formField.Value;
                };
                scanButton.Click += async (_, _) =>
                {
                    var scanned = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(context, MobileViews.ScanItems, new ScanItemsOptions
                    {
                        Title = formField.Label,
                        OverridePrefix = formField.BarcodePrefix
                    });
                    if (scanned.HasItems())
                    {
                        setScannedValue(scanned[0].TagValueOrDefault());
                    }
                };
                renderParameters.HardwareScans[editText] = setScannedValue;
            }

            if (renderParameters.IsVoiceEntryEnabled && editText.Enabled)
            {
                var validation = LimitToDecimal ? VoiceEntryFieldValidationTypes.Decimal
                    : formField.KeypadAction == KeypadActions.Numeric ? VoiceEntryFieldValidationTypes.Integer
                    : VoiceEntryFieldValidationTypes.None;
                renderParameters.VoiceEnabledControlMap.Add(formField.Label, new LabelValueControlPair(
                    new VoiceEntryEnabledTextFieldLabel(labelControl),
                    new VoiceEntryEnabledEditText(editText),
                    validation));
            }

            return view;
        }
    }
}
