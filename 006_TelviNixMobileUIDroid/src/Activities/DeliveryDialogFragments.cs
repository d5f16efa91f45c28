using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Asks whether an asset of a product is shipped or returned.
    /// </summary>
    public class ChooseShipOrReturnFragment : BaseModalDialogFragment, IChooseShipOrReturnAdapter
    {
        private Action shipClicked;
        private Action returnClicked;

        protected override int LayoutId => Resource.Layout.choose_ship_or_return;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var ship = view.FindViewById<Button>(Resource.Id.choose_direction_ship);
            ship.Text = LocalizableStrings.ButtonShip;
            ship.Click += (_, _) => shipClicked?.Invoke();
            var returned = view.FindViewById<Button>(Resource.Id.choose_direction_return);
            returned.Text = LocalizableStrings.ButtonReturn;
            returned.Click += (_, _) => returnClicked?.Invoke();

            ChooseShipOrReturnController.Create(this, GetOptions<ChooseShipOrReturnOptions>() ?? new ChooseShipOrReturnOptions());
        }

        public string ProductCodeName
        {
            set => View.FindViewById<TextView>(Resource.Id.choose_direction_product).Text = value;
        }

        public string ProductCodeDescription
        {
            set => View.FindViewById<TextView>(Resource.Id.choose_direction_description).Text = value;
        }

        public Action ShipClicked
        {
            set => shipClicked = value;
        }

        public Action ReturnClicked
        {
            set => returnClicked = value;
        }
    }

    /// <summary>
    /// Asks whether an asset is transferred to the customer or returned, and whether more assets
    /// are transferred with it.
    /// </summary>
    public class ChooseTransferOrReturnFragment : BaseModalDialogFragment, IChooseTransferOrReturnAdapter
    {
        private Action transferClicked;
        private Action returnClicked;
        private Action transferAdditionalAssetsClicked;

        protected override int LayoutId => Resource.Layout.choose_transfer_or_return;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var transfer = view.FindViewById<Button>(Resource.Id.choose_direction_transfer);
            transfer.Text = LocalizableStrings.ButtonTransfer;
            transfer.Click += (_, _) => transferClicked?.Invoke();
            var returned = view.FindViewById<Button>(Resource.Id.choose_direction_return);
            returned.Text = LocalizableStrings.ButtonReturn;
            returned.Click += (_, _) => returnClicked?.Invoke();
            view.FindViewById<CheckBox>(Resource.Id.choose_direction_transfer_additional).CheckedChange += (_, _) => transferAdditionalAssetsClicked?.Invoke();

            ChooseTransferOrReturnController.Create(this, GetOptions<ChooseTransferOrReturnOptions>() ?? new ChooseTransferOrReturnOptions());
        }

        public string AssetIdentifier
        {
            set => View.FindViewById<TextView>(Resource.Id.choose_direction_asset).Text = value;
        }

        public string ProductCodeName
        {
            set => View.FindViewById<TextView>(Resource.Id.choose_direction_product).Text = value;
        }

        public Action TransferClicked
        {
            set => transferClicked = value;
        }

        public Action ReturnClicked
        {
            set => returnClicked = value;
        }

        public bool ReturnEnabled
        {
            set => View.FindViewById(Resource.Id.choose_direction_return).Enabled = value;
        }

        public Action TransferAdditionalAssetsClicked
        {
            set => transferAdditionalAssetsClicked = value;
        }
    }

    /// <summary>
    /// An order's notes under its label.
    /// </summary>
    public class OrderNotesFragment : BaseModalDialogFragment, IOrderNoteAdapter
    {
        protected override int LayoutId => Resource.Layout.view_notes_dialog;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            OrderNotesController.Create(this, GetData<OrderNotes>() ?? new OrderNotes());
        }

        public string OrderNotes
        {
            set => View.FindViewById<TextView>(Resource.Id.notes_text).Text = value;
        }
    }

    /// <summary>
    /// Notes (an asset's) under a header. The host prints no notes: the printing members stay unused.
    /// </summary>
    public class ViewNotesFragment : BaseModalDialogFragment, IViewNotesAdapter
    {
        protected override int LayoutId => Resource.Layout.view_notes_dialog;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ViewNotesController.Create(this, GetOptions<ViewNotesOptions>() ?? new ViewNotesOptions());
        }

        public string Header
        {
            set => View.FindViewById<TextView>(Resource.Id.notes_header).SetTextAndVisibility(value);
        }

        public string Instructions
        {
            set => View.FindViewById<TextView>(Resource.Id.notes_instructions).SetTextAndVisibility(value);
        }

        public string Notes
        {
            set => View.FindViewById<TextView>(Resource.Id.notes_text).Text = value;
        }

        public Action OnHtmlTemplateLoaded { private get; set; }

        public Func<Task> PrintDeliveryReceipt { private get; set; }

        public Func<bool> IsPrintingAllowed { private get; set; }

        public IChooseDeviceComponentAdapter ChoosePrinterComponent => null;

        public bool IsPrintButtonEnabled { private get; set; }

        public bool ShowBluetoothPrintingControls { private get; set; }

        public bool ShowWebViewPrinting { private get; set; }

        public string HtmlReceipt { private get; set; }

        public string PrintHtmlTemplateLabel { private get; set; }
    }
}
