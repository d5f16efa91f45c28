using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// A dynamic form step of an action (the DynamicForm view that BaseAction inserts around a step, its
/// form and display index in DynamicFormOptions): the form's fields, each value kept on the action as
/// it changes, and the form checked before the action goes on.
/// </summary>
public class DynamicFormController : BaseActionController<IDynamicFormAdapter, BaseAction, DynamicFormController>
{
    private readonly DynamicFormOptions options;
    private DynamicFormComponentController formComponent;

    public DynamicFormController(IDynamicFormAdapter adapter, DynamicFormOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(IDynamicFormAdapter adapter, DynamicFormOptions options) => new DynamicFormController(adapter, options);

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        Adapter.ViewTitle = options.Form.Title;
        formComponent = new DynamicFormComponentController(Adapter.DynamicFormComponent, Adapter, new DynamicFormComponentOptions
        {
            FormFields = IoC.Resolve<IFormFieldRepository>().GetFormFieldsFor(options.Form.Id),
            DisplayIndex = options.DisplayIndex
        })
        {
            OnFormFieldInitialized = field => Action.SetDynamicFormFieldValue(field, false),
            OnFormFieldUpdated = field => Action.SetDynamicFormFieldValue(field, false)
        };
        formComponent.Initialize();
    }

    protected override bool ValidateNext() => formComponent.ValidateNext();

    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        Adapter.DynamicFormComponent.HandleHardwareScan(value);
        return Task.CompletedTask;
    }
}
