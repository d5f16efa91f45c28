/*
 * Drives the signature step of an analysis by keeping the action, the signer name input and the
 * signature component in step. Each name change writes into the action and the component and then
 * re-runs Validate. The step counts as valid only when a signer name is present and the action
 * holds a signature. Validation runs after initialization and after every refresh.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AnalysisSignatureController : BaseAnalyzeController<IAnalysisSignatureAdapter, AnalyzeAction, AnalysisSignatureController>
    {
        private Input<string> signersNameInput;
        public AnalysisSignatureController(IAnalysisSignatureAdapter adapter)
            : base(adapter)
        {
            // Set on here, but the first Validate call during initialization overwrites it with
            // the real validity.
            Adapter.EnableSaveAddMore = true;
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The callback mirrors each new name into the action and the signature component, then
            // revalidates so the prompt and buttons follow keystrokes.
            signersNameInput = new Input<string>(Action.SignersName, name => { Action.SignersName = name; Adapter.SignatureComponent.SignersName = name; Validate(); });
            Adapter.SignersName = signersNameInput;

            Adapter.SignatureComponent.SignatureData = Action.SignatureData;
            Adapter.SaveAddMore = SaveAddMore;

            Validate();
        }

        protected override bool ValidateNext()
        {
            return IsValid();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            // Revalidates so the buttons match the action state after the base refresh.
            Validate();
        }

        private void Validate()
        {
            var isValid = IsValid();

            // Signing is locked until a name is entered, so a signature cannot be captured without
            // a signer name.
            Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
            Adapter.SignatureComponent.PromptText = signersNameInput.Value.HasValue() ? LocalizableStrings.TapHereToSign : LocalizableStrings.EnterSignersNameFirst;
            Adapter.CanContinue = isValid;
            Adapter.EnableSaveAddMore = isValid;
        }

        private bool IsValid()
        {
            return Action.SignersName.HasValue() && Action.HasSignature;
        }
    }
}
