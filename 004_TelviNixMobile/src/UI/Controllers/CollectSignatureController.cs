/*
 * Runs a modal signature pad. It seeds the pad with any existing signature data and the signer's
 * name, and it enables Done whenever the pad reports a signature. Done reads the pad, resizes and
 * compresses the data, and stores it either in a dynamic form field as JSON or on the current
 * action. It then returns the data to the caller. Cancel returns the original data, so the
 * previous signature comes back unchanged.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class CollectSignatureController : BaseModalController<ICollectSignatureAdapter, CollectSignatureController>
{
    private readonly CollectSignatureOptions options;

    public CollectSignatureController(ICollectSignatureAdapter adapter, CollectSignatureOptions collectSignatureOptions) : base(adapter)
    {
        options = collectSignatureOptions;
    }

    public static void Create(ICollectSignatureAdapter adapter, CollectSignatureOptions options)
    {
        new CollectSignatureController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.Clear = Clear;
        Adapter.DoneAsync = Done;
        Adapter.Cancel = Cancel;
        Adapter.SignatureEntered = CheckForSignature;
        Adapter.SignersName = options.SignersName;

        var signatureData = options.SignatureData;

        Adapter.SetSignatureData(signatureData);
    }

    private void CheckForSignature()
    {
        var signatureEntered = Adapter.IsSignatureEntered;
        Adapter.EnableDone = signatureEntered;
    }

    private void Clear()
    {
        Adapter.ClearSignaturePad();

        // After clearing, Done stays enabled only if the modal opened with existing signature
        // data.
        Adapter.EnableDone = options.SignatureData != null;
    }

    private async Task Done()
    {
        var signatureData = await Adapter.GetSignatureData();

        if (signatureData != null)
        {
            // Only non-null data is resized and compressed.
            await signatureData.ResizeAndCompress();
        }

        // A configured form field id takes precedence: the field receives the serialized
        // signature, and the action's SignatureData is left untouched.
        if (options.SignatureFormFieldId.HasValue)
        {
            AppData.CurrentAction.GetDynamicFormField(options.SignatureFormFieldId.Value).Value = signatureData.NullOr(JsonConvert.SerializeObject);
        }
        else if (AppData.CurrentAction is ICollectSignatureAction collectSignatureAction)
        {
            collectSignatureAction.SignatureData = signatureData;
        }

        Adapter.SuccessAndDismiss(signatureData);
    }

    private void Cancel()
    {
        // Cancel still reports success, handing back the data the modal started with.
        Adapter.SuccessAndDismiss(options.SignatureData);
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        
        Adapter.SignersName = options.SignersName; // in case screen orientation changed and the adapter was recreated
        // Recomputes Done from the recreated pad's state.
        CheckForSignature();
    }
}
