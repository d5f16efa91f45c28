/*
 * Edits the free-text details of a lot label reprint reason inside a secondary workflow. It
 * pre-fills the input from the workflow options, writes each edit into the reason object kept in
 * workflow data, and enables continuing only while that reason reports itself valid. The same
 * reason object is handed back as the step's result.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EnterReprintReasonDetailsController : BaseSecondaryWorkflowController<IEnterReprintReasonDetailsAdapter, EnterReprintReasonDetailsController>
    {
        private SelectLotLabelReprintReasonOptions workflowOptions;

        public EnterReprintReasonDetailsController(IEnterReprintReasonDetailsAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The initial text comes from the options' reprint reason, while edits go to the
            // reason stored under the workflow data key.
            this.workflowOptions = this.Workflow.GetData<SelectLotLabelReprintReasonOptions>(this.Workflow.WorkflowOptionsKey);

            this.Adapter.TextInput = new Input<string>(
                this.workflowOptions.ReprintReason?.Details,
                (details) =>
                {
                    // The detail is set on the object read from workflow data, and validation
                    // reruns so the continue state follows every change.
                    this.ReprintReason.Details = details;
                    this.Validate();
                },
                null);

            // This first check makes the continue state match the pre-filled details before the
            // user edits anything.
            this.Validate();
        }

        private LotLabelReprintReason ReprintReason
        {
            get => this.Workflow.GetData<LotLabelReprintReason>("LotLabelReprintReason");
            set => this.Workflow.SetData("LotLabelReprintReason", value);
        }

        protected override object GetResult()
        {
            return this.ReprintReason;
        }

        private void Validate()
        {
            this.Adapter.CanContinue = this.ReprintReason.IsValid;
        }
    }
}
