/*
 * Renders a note field as an editable text box that writes every text change straight back into
 * the field's Value.
 */
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class RecordNoteRenderer : IDynamicFormRenderer
{
    public void Render(DynamicFormField formField, RenderParameters renderParameters)
    {
        RenderRecordNote(renderParameters.Context, formField.CastAs<RecordNoteFormField>(), renderParameters.Root);
    }

    private void RenderRecordNote(BaseActivity context, RecordNoteFormField formField, LinearLayout root)
    {
        var view = context.LayoutInflater.Inflate(TelviNix.Mobile.UI.Droid.Resource.Layout.GoalPageRecordNote, null);
            
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Label).Text = formField.Label;
        view.FindViewById<TextView>(TelviNix.Mobile.UI.Droid.Resource.Id.Required).SetVisibility(formField.IsRequired);

        var editText = view.FindViewById<EditText>(TelviNix.Mobile.UI.Droid.Resource.Id.Value);
        // The initial text is set before the change handler is attached. That way, loading the
        // stored value does not write it back into Value.
        editText.Text = formField.FieldValue;
        editText.SetCursorAtEnd();
        // Each edit replaces Value with the box's whole current text, so the field always holds
        // the latest full contents.
        editText.AfterTextChanged += (sender, _) =>
        {
            formField.Value = sender.CastAs<EditText>().Text;
        };

        root.AddView(view);
    }
}
