using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The lot's labels, one row each with how many to print and, where reprints are counted, to
    /// reprint with the reason (tapping it asks for one); Select all takes every label, Print prints
    /// the chosen ones on the label printer.
    /// </summary>
    [Activity]
    public class PrintLotLabelsActivity : BaseActionActivity, IPrintLotLabelsAdapter
    {
        private Func<Task> printLotLabels;
        private Action selectAllLotLabels;
        private Action<PrintableLabelQuantity> quantityUpdated;
        private Func<PrintableLabelQuantity, Task> onReprintSelected;
        private bool allowMoreThanMax;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.print_lot_labels);
            var print = FindViewById<Button>(Resource.Id.print_labels_print);
            print.Text = LocalizableStrings.LabelPrint;
            print.Click += async (_, _) => await printLotLabels.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.print_labels_select_all).Click += (_, _) => selectAllLotLabels?.Invoke();
            PrintLotLabelsController.Create(this);
        }

        public List<PrintableLabelQuantity> PrintableLabels
        {
            set
            {
                var list = FindViewById<ListView>(Resource.Id.print_labels_list);
                list.SetVisibility(value != null);
                list.Adapter = value == null ? null : new PrintableLabelQuantityAdapter(this, value, label => quantityUpdated?.Invoke(label), !allowMoreThanMax,
                    label => onReprintSelected?.Invoke(label) ?? Task.CompletedTask);
            }
        }

        public bool CanPrint
        {
            set => FindViewById(Resource.Id.print_labels_print).Enabled = value;
        }

        public string MiddleColumnHeader
        {
            set => FindViewById<TextView>(Resource.Id.print_labels_header).SetTextAndVisibility(value);
        }

        public Func<Task> PrintLotLabels
        {
            set => printLotLabels = value;
        }

        public Action<PrintableLabelQuantity> QuantityUpdated
        {
            set => quantityUpdated = value;
        }

        public Action SelectAllLotLabels
        {
            set
            {
                selectAllLotLabels = value;
                FindViewById(Resource.Id.print_labels_select_all).SetVisibility(value != null);
            }
        }

        /// <summary>
        /// Counts above a label's maximum are allowed; reprints are then not counted apart.
        /// </summary>
        public bool AllowMoreThanMax
        {
            set => allowMoreThanMax = value;
        }

        public Func<PrintableLabelQuantity, Task> OnReprintSelected
        {
            set => onReprintSelected = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.print_labels_warning).SetTextAndVisibility(value);
            }
        }
    }
}
