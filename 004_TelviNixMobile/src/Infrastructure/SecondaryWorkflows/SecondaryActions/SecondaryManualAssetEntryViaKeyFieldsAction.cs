/*
 * Decides the key-field views of manual asset entry through a SecondaryWorkflowKeyFieldFacade
 * built over the workflow. Key fields are entered only for serial-number entry, when the device
 * config defines add-new key fields and a serial number is present. The asset chooser appears only
 * when possible assets exist.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryManualAssetEntryViaKeyFieldsAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        var facade = new SecondaryWorkflowKeyFieldFacade(workflow);
        if (view == MobileViews.ManualAssetEntryEnterKeyFields)
        {
            return IoC.Resolve<IDeviceConfigManager>().Current.AddNewKeyFields.HasValue()
                   && facade.CurrentSerialNumber.HasValue()
                   && facade.AssetEntryType == AssetEntryType.SerialNumber;
        }

        if (view == MobileViews.ManualAssetEntryChooseAsset)
        {
            return facade.PossibleAssets.HasItems();
        }

        return true;
    }
}
