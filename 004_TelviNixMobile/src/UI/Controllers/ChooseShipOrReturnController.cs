/*
 * Shows a modal that asks whether a product code should be shipped or returned. It fills in the
 * code's name and description, and then closes with true for ship or false for return.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ChooseShipOrReturnOptions : IControllerOptions
{
    public string ProductCodeName { get; set; }
    public string ProductCodeDescription { get; set; }
}

public class ChooseShipOrReturnController : BaseModalController<IChooseShipOrReturnAdapter, ChooseShipOrReturnController>
{
    private readonly ChooseShipOrReturnOptions options;
    
    public ChooseShipOrReturnController(IChooseShipOrReturnAdapter adapter, ChooseShipOrReturnOptions options) : base(adapter)
    {
        this.options = options;
    }

    /// <summary>
    /// Builds the controller and returns nothing; the new instance is not stored here.
    /// </summary>
    public static void Create(IChooseShipOrReturnAdapter adapter, ChooseShipOrReturnOptions options) => new ChooseShipOrReturnController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleChooseShipOrReturn;
        Adapter.ProductCodeName = options.ProductCodeName;
        Adapter.ProductCodeDescription = options.ProductCodeDescription;

        Adapter.ShipClicked = () => SetDirection(true);
        Adapter.ReturnClicked = () => SetDirection(false);
    }

    /// <summary>
    /// The chosen direction is the modal's result: true means ship and false means return.
    /// </summary>
    private void SetDirection(bool ship)
    {
        Adapter.SuccessAndDismiss(ship);
    }
}
