using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A signature box: it shows the prompt until signed. Tapping it, while it can be signed, opens
    /// the signature screen, which stores the signature in the form field with SignatureFormFieldId,
    /// or else on the current action.
    /// </summary>
    public class SignatureComponent : LinearLayout, ISignatureComponentAdapter
    {
        private readonly BaseActivity activity;
        private string promptText;
        private SignatureData signatureData;
        private bool canSign = true;

        public SignatureComponent(Context context) : this(context, null)
        {
        }

        public SignatureComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.signature_component, this, true);
            FindViewById<TextView>(Resource.Id.signature_text).Click += async (_, _) => await CollectSignature();
        }

        public string PromptText
        {
            set
            {
                promptText = value;
                ShowSignature();
            }
        }

        public SignatureData SignatureData
        {
            set
            {
                signatureData = value;
                ShowSignature();
            }
        }

        public int? SignatureFormFieldId { get; set; }

        public bool CanSign
        {
            set => canSign = value;
        }

        public string SignersName { private get; set; }

        public Action<byte[]> OnSignatureAdded { get; set; }

        private async Task CollectSignature()
        {
            if (!canSign)
            {
                return;
            }

            var result = await IoC.Resolve<INavigationProvider>().ShowModalAsync<SignatureData>(activity, MobileViews.CollectSignature, new CollectSignatureOptions
            {
                SignersName = SignersName,
                SignatureData = signatureData,
                SignatureFormFieldId = SignatureFormFieldId
            });

            if (result != null)
            {
                SignatureData = result;
                OnSignatureAdded?.Invoke(result.Bytes);
            }
        }

        private void ShowSignature()
        {
            FindViewById<TextView>(Resource.Id.signature_text).Text = signatureData?.HasContent == true ? LocalizableStrings.Signed : promptText;
        }
    }
}
