/*
 * Holds the state for printing lot labels: the chosen fill record and an initial tag. Both values
 * are kept in the action data so they stay with the action state. Cancelling asks for confirmation
 * only once a fill record has been chosen.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Actions;

public class PrintAllLotLabelsAction : BaseAction
{
    private const string SelectedFillRecordStateKey = "PrintLotLabels_SelectedFillRecord";
    
    private readonly DeviceConfig deviceConfig;

    public PrintAllLotLabelsAction(
        MobileAction action,
        ActionConfig config,
        ActionState state,
        IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public LotLabelFillRecordDetails SelectedFillRecord
    {
        get => GetActionData<LotLabelFillRecordDetails>(SelectedFillRecordStateKey);
        set => SetActionData(SelectedFillRecordStateKey, value);
    }
    public string InitialTag
    {
        get => GetActionData<string>(ActionDataType.InitialTag);
        set => SetActionData(ActionDataType.InitialTag, value);
    }

    public override async Task<bool> ValidateCancel(IActionAdapter adapter)
    {
        // With no fill record selected there is nothing to lose, so cancelling goes ahead without
        // a prompt; otherwise the result is the user's answer to the cancel prompt.
        if (SelectedFillRecord == null) return true;

        return await adapter.ConfirmAsync(
            LocalizableStrings.CancelActionTitle,
            LocalizableStrings.CancelUnpersistedActionMessage,
            LocalizableStrings.ButtonYesCancel,
            LocalizableStrings.ButtonNoKeepSelections);
    }
}
