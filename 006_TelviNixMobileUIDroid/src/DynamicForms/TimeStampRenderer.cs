/*
 * Renders a time-stamp field as a button with the field's label and a text line beneath it. The
 * text shows the recorded time, or a prompt to tap when no time is set. Tapping records the
 * current local time. If a time already exists, the user must confirm replacing it first.
 */
using System;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;
using static TelviNix.Mobile.Extensions.StringExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class TimeStampRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderTimeStamp(renderParameters.Context, formField.CastAs<TimeStampFormField>(), renderParameters.Root);
    }

    private void RenderTimeStamp(BaseActivity context, TimeStampFormField formField, LinearLayout root)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.GoalPageTimeStamp, null);

        var button = view.FindViewById<Button>(TelviNix.Mobile.UI.Droid.Resource.Id.Value);
        var textView = view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Timestamp);
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Required).SetVisibility(formField.IsRequired);
        button.Text = formField.Label;
        // With no value, the text shows the localized prompt with the label filled in.
        textView.Text = formField.Value.HasValue 
            ? formField.ValueFormatted 
            : LocalizableStrings.TapToRecordCurrentTime.FormatUsing(formField.Label);
        button.Click += async (_, _) =>
        {
            // The && short-circuits, so the confirm dialog appears only when a time is already
            // recorded. Answering No sets declined and keeps the old time.
            var declined = formField.Value.HasValue 
                && !await context.ConfirmAsync(LocalizableStrings.ConfirmItemResetTitle, LocalizableStrings.ConfirmItemResetMessage, LocalizableStrings.Yes, LocalizableStrings.No);

            if (declined)
            {
                return;
            }

            // DateTime.Now gives local device time, which ValueFormatted then displays.
            formField.Value = DateTime.Now;
            textView.Text = formField.ValueFormatted;
        };

        root.AddView(view);
    }
}
