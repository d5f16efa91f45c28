/*
 * Text-box field renderer that leaves all building to the base text-box renderer, only choosing
 * the field type and turning off decimal-only input.
 */
using Android.Text;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Callbacks;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Services.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Widgets.VoiceEntry;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.Extensions.GenericExtensions;

namespace TelviNix.Mobile.UI.Droid.DynamicForms;

public class TextBoxRenderer : BaseTextBoxRenderer
{
    /// <summary>
    /// False lets the base renderer accept any text, not just decimal numbers.
    /// </summary>
    protected override bool LimitToDecimal => false;

    protected override View CreateView(DynamicFormField formField, RenderParameters renderParameters)
    {
        return CreateTextBoxView(renderParameters.Context, formField.CastAs<TextBoxFormField>(), renderParameters);
    }
}
