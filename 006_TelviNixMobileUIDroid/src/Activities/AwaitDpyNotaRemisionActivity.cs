/*
 * Shows an Android screen that previews a document's fields and offers a button to generate it,
 * acting as the view side of a controller. OnCreate inflates the layout, fills the fixed labels
 * and then passes itself to BaseController.Create, after which the controller drives the screen
 * through the write-only properties. Preview values go through SetValue, which picks a text color
 * according to whether the value starts with the missing marker. IsSubmitted switches the layout
 * between its before and after states, and every activity result is forwarded to
 * AndroidDpyIntentService.
 */
using Android.Graphics;
using Android.Views;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Widgets;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace TelviNix.Mobile.UI.Droid.Activities;

[Activity]
public class AwaitDpyNotaRemisionActivity : BaseActionActivity, IAwaitDpyNotaRemisionAdapter
{
    private BottomActionBar bottomActionBar;
    /// <summary>
    /// Bound once in OnCreate and then used by IsGenerateEnabled, IsSubmitted and OnGenerate, so
    /// those setters only work after OnCreate has assigned it.
    /// </summary>
    private Button generateButton;

    protected override void OnCreate(Bundle? bundle)
    {
        base.OnCreate(bundle);

        SetContentView(Resource.Layout.await_dpy_nota_remision);
        SetupActionBar(true, true);

        bottomActionBar = FindViewById<BottomActionBar>(Resource.Id.bottomActionBar);
        generateButton = FindViewById<Button>(Resource.Id.generateButton);
        generateButton.Text = LocalizableStrings.DpyMovilGenerateNota;
        SetStaticLabels();

        // Comes last so that the button and labels are already bound when the controller starts
        // setting properties; moving it earlier would leave generateButton null for those setters.
        BaseController<IAwaitDpyNotaRemisionAdapter, AwaitDpyNotaRemisionController>.Create(this);
    }

    protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        // Each result, whatever its requestCode, is passed to AndroidDpyIntentService after the
        // base handling has run.
        AndroidDpyIntentService.TryHandleActivityResult(requestCode, resultCode, data);
    }

    /// <summary>
    /// Subtitle and Instructions go through SetTextAndVisibility rather than SetValue, so they
    /// never get the missing-marker coloring.
    /// </summary>
    public string? Subtitle { set => FindViewById<TextView>(Resource.Id.dpySubtitleTextView).SetTextAndVisibility(value); }

    public string? Instructions { set => FindViewById<TextView>(Resource.Id.dpyInstructionsTextView).SetTextAndVisibility(value); }

    /// <summary>
    /// Each Preview setter writes one TextView through SetValue, so a null value shows as empty
    /// text.
    /// </summary>
    public string? PreviewRucEmpresa { set => SetValue(Resource.Id.rucEmpresaTextView, value); }

    public string? PreviewTimbrado { set => SetValue(Resource.Id.timbradoTextView, value); }

    public string? PreviewTimbradoStartDate { set => SetValue(Resource.Id.timbradoStartDateTextView, value); }

    public string? PreviewNumeroComprobante { set => SetValue(Resource.Id.numeroComprobanteTextView, value); }

    public string? PreviewInfoInteresFiscal { set => SetValue(Resource.Id.infoInteresFiscalTextView, value); }

    public string? PreviewReceiverRuc { set => SetValue(Resource.Id.receiverRucTextView, value); }

    public string? PreviewReceiverLegalName { set => SetValue(Resource.Id.receiverLegalNameTextView, value); }

    public string? PreviewReceiverTradeName { set => SetValue(Resource.Id.receiverTradeNameTextView, value); }

    public string? PreviewReceiverAddress { set => SetValue(Resource.Id.receiverAddressTextView, value); }

    public string? PreviewReceiverLocation { set => SetValue(Resource.Id.receiverLocationTextView, value); }

    public string? PreviewVehicleType { set => SetValue(Resource.Id.vehicleTypeTextView, value); }

    public string? PreviewVehicleBrand { set => SetValue(Resource.Id.vehicleBrandTextView, value); }

    public string? PreviewLicensePlate { set => SetValue(Resource.Id.licensePlateTextView, value); }

    public string? PreviewCarrierName { set => SetValue(Resource.Id.carrierNameTextView, value); }

    public string? PreviewCarrierFiscalAddress { set => SetValue(Resource.Id.carrierFiscalAddressTextView, value); }

    public string? PreviewDriverName { set => SetValue(Resource.Id.driverNameTextView, value); }

    public string? PreviewDriverCedula { set => SetValue(Resource.Id.driverCedulaTextView, value); }

    public string? PreviewLineItemsSummary { set => SetValue(Resource.Id.lineItemsSummaryTextView, value); }

    public bool IsGenerateEnabled { set => generateButton.Enabled = value; }

    public bool IsSubmitted
    {
        set
        {
            // The background is tinted only while submitted and transparent otherwise; with value
            // true, the submitted container, CDC label and saved note appear while the submit
            // indicator and generate button disappear, and false reverses each of these.
            FindViewById<LinearLayout>(Resource.Id.rootLayout).SetBackgroundColor(value ? Resource.Color.dpy_submitted_background.ToAndroidColor() : Color.Transparent);
            FindViewById<View>(Resource.Id.submitIndicatorContainer).Visibility = VisibleIf(!value);
            FindViewById<View>(Resource.Id.submittedContainer).Visibility = VisibleIf(value);
            FindViewById<View>(Resource.Id.cdcLabel).Visibility = VisibleIf(value);
            FindViewById<View>(Resource.Id.submittedLabel).Visibility = VisibleIf(value);
            generateButton.Visibility = VisibleIf(!value);
            // Passing a null typeface when not submitted puts the instructions back to the default
            // font.
            FindViewById<TextView>(Resource.Id.dpyInstructionsTextView).SetTypeface(value ? Typeface.Monospace : null, TypefaceStyle.Normal);
        }
    }

    /// <summary>
    /// Gone rather than Invisible, so hidden views also give up their layout space.
    /// </summary>
    private static ViewStates VisibleIf(bool visible) => visible ? ViewStates.Visible : ViewStates.Gone;

    /// <summary>
    /// Each assignment adds another click handler without removing earlier ones, so setting this
    /// twice makes one click run both delegates.
    /// </summary>
    public Func<Task>? OnGenerate { set => generateButton.Click += async (_, _) => await value(); }

    /// <summary>
    /// Runs once in OnCreate before the controller exists, so these localized captions are in place
    /// before any preview values arrive.
    /// </summary>
    private void SetStaticLabels()
    {
        SetLabel(Resource.Id.issuerSectionLabel, LocalizableStrings.DpyMovilSectionIssuer);
        SetLabel(Resource.Id.companyTaxIdLabel, LocalizableStrings.DpyMovilLabelCompanyTaxId);
        SetLabel(Resource.Id.stampNumberLabel, LocalizableStrings.DpyMovilLabelStampNumber);
        SetLabel(Resource.Id.stampStartDateLabel, LocalizableStrings.DpyMovilLabelStampStartDate);
        SetLabel(Resource.Id.numeroComprobanteLabel, LocalizableStrings.DpyMovilLabelDocumentNumber);
        SetLabel(Resource.Id.fiscalInterestInfoLabel, LocalizableStrings.DpyMovilLabelFiscalInterestInfo);
        SetLabel(Resource.Id.receiverSectionLabel, LocalizableStrings.DpyMovilSectionReceiver);
        SetLabel(Resource.Id.receiverTaxIdLabel, LocalizableStrings.DpyMovilLabelReceiverTaxId);
        SetLabel(Resource.Id.legalNameLabel, LocalizableStrings.DpyMovilLabelLegalName);
        SetLabel(Resource.Id.tradeNameLabel, LocalizableStrings.DpyMovilLabelTradeName);
        SetLabel(Resource.Id.addressLabel, LocalizableStrings.DpyMovilLabelAddress);
        SetLabel(Resource.Id.locationLabel, LocalizableStrings.DpyMovilLabelLocation);
        SetLabel(Resource.Id.transportSectionLabel, LocalizableStrings.DpyMovilSectionTransport);
        SetLabel(Resource.Id.vehicleTypeLabel, LocalizableStrings.DpyMovilLabelVehicleType);
        SetLabel(Resource.Id.vehicleBrandLabel, LocalizableStrings.DpyMovilLabelVehicleBrand);
        SetLabel(Resource.Id.licensePlateLabel, LocalizableStrings.DpyMovilLabelLicensePlate);
        SetLabel(Resource.Id.carrierLabel, LocalizableStrings.DpyMovilLabelCarrier);
        SetLabel(Resource.Id.carrierFiscalAddressLabel, LocalizableStrings.DpyMovilLabelCarrierFiscalAddress);
        SetLabel(Resource.Id.driverSectionLabel, LocalizableStrings.DpyMovilSectionDriver);
        SetLabel(Resource.Id.driverNameLabel, LocalizableStrings.DpyMovilLabelDriverName);
        SetLabel(Resource.Id.driverIdCardLabel, LocalizableStrings.DpyMovilLabelDriverIdCard);
        SetLabel(Resource.Id.itemsSectionLabel, LocalizableStrings.DpyMovilSectionItems);
        SetLabel(Resource.Id.cdcLabel, LocalizableStrings.DpyMovilCdcLabel);
        SetLabel(Resource.Id.submittedLabel, LocalizableStrings.DpyMovilSavedNote);
    }

    private void SetLabel(int viewId, string text) => FindViewById<TextView>(viewId).Text = text;

    /// <summary>
    /// A value is treated as missing when it begins with the localized missing marker, and it is
    /// then shown in a different color from real data.
    /// </summary>
    private void SetValue(int viewId, string? value)
    {
        var tv = FindViewById<TextView>(viewId);
        tv.Text = value ?? string.Empty;
        // Ordinal comparison makes the prefix check independent of culture. For example, null
        // gives empty text and isMissing false, so the color is blanco, while any value that
        // starts with the marker gets ralleren_bluedark.
        var isMissing = value != null && value.StartsWith(LocalizableStrings.DpyMovilMissingMarker, StringComparison.Ordinal);
        // The color resource id is turned into an Android color through ToAndroidColor before it
        // is applied.
        tv.SetTextColor((isMissing ? Resource.Color.ralleren_bluedark : Resource.Color.blanco).ToAndroidColor());
    }
}
