using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The customer signs on the signature pad (005's SignatureControl); Done keeps the signature,
    /// clear starts again.
    /// </summary>
    [Activity]
    public class CollectSignatureActivity : BaseModalActivity, ICollectSignatureAdapter
    {
        private Action clear;

        private SignaturePad Pad => FindViewById<SignaturePad>(Resource.Id.collect_signature_pad);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_signature);
            var clearButton = FindViewById<Button>(Resource.Id.collect_signature_clear);
            clearButton.Text = LocalizableStrings.ClearSignature;
            clearButton.Click += (_, _) => clear?.Invoke();

            CollectSignatureController.Create(this, GetOptions<CollectSignatureOptions>() ?? new CollectSignatureOptions());
        }

        public Action ClearSignaturePad => () => Pad.Control.ClearSignature();

        public Action Clear
        {
            set => clear = value;
        }

        public Action SignatureEntered
        {
            set => Pad.Control.OnSignatureChanged = value;
        }

        public Task<SignatureData> GetSignatureData() => Pad.Control.GetSignatureData();

        public void SetSignatureData(SignatureData signatureData) => Pad.Control.SetSignatureData(signatureData);

        public bool IsSignatureEntered => Pad.Control.IsSignatureEntered;

        public string SignersName
        {
            set
            {
                Pad.Control.SignersName = value;
                FindViewById<TextView>(Resource.Id.collect_signature_signers_name).SetTextAndVisibility(value);
            }
        }
    }
}
