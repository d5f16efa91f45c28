/*
 * Binds each printable label's print and reprint quantities to a list row with editable counts,
 * minus and plus buttons, and a reprint-reason line. CreateViewModel finds a row's controls once
 * and wires their events to delegate properties on the ViewModel. PopulateViewModel then sets
 * those delegates for the bound item, so a row's buttons act on closures built for the item last
 * bound to it. Button presses and typed print quantities write back into the item and report it
 * through labelUpdated. Taps on the reason text go to onReprintSelected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class PrintableLabelQuantityAdapter : BaseListAdapter<PrintableLabelQuantity, PrintableLabelQuantityAdapter.ViewModel>
    {
        private readonly BaseActionActivity activity;
        /// <summary>
        /// Called with the edited item when a button changes either quantity or when a typed print
        /// quantity parses. Typed reprint quantities do not call it.
        /// </summary>
        private readonly Action<PrintableLabelQuantity> labelUpdated;
        /// <summary>
        /// When false, the reprint section is hidden and the print count is capped only by
        /// int.MaxValue. When true, both counts are capped by the item's own maxima.
        /// </summary>
        private readonly bool trackReprints;
        /// <summary>
        /// Awaited with the bound item when the row's reprint-reason text is tapped.
        /// </summary>
        private readonly Func<PrintableLabelQuantity, Task> onReprintSelected;

        public PrintableLabelQuantityAdapter(
                BaseActionActivity context,
                List<PrintableLabelQuantity> labels,
                Action<PrintableLabelQuantity> labelUpdated,
                bool trackReprints,
                Func<PrintableLabelQuantity, Task> onReprintSelected)
                : base(context, labels, Resource.Layout.list_item_printable_label_quantity)
        {
            this.activity = context;
            this.labelUpdated = labelUpdated;
            this.onReprintSelected = onReprintSelected;
            this.trackReprints = trackReprints;
        }

        /// <summary>
        /// Looks up every control and attaches handlers that only forward to the ViewModel's
        /// delegate properties. Those delegates start null and are filled in by PopulateViewModel,
        /// so taps before binding do nothing.
        /// </summary>
        protected override ViewModel CreateViewModel(Android.Views.View view)
        {
            var vm = new ViewModel
            {
                Description = view.FindViewById<TextView>(Resource.Id.Description),

                PrintLayout = view.FindViewById<RelativeLayout>(Resource.Id.PrintLayout),
                PrintLabel = view.FindViewById<TextView>(Resource.Id.PrintLabel),
                AssetsPrintQuantity = view.FindViewById<TextView>(Resource.Id.AssetsPrintQuantity),
                DecrementPrintQuantity = view.FindViewById<ImageView>(Resource.Id.DecrementPrintQuantity),
                IncrementPrintQuantity = view.FindViewById<ImageView>(Resource.Id.IncrementPrintQuantity),

                ReprintLayout = view.FindViewById<RelativeLayout>(Resource.Id.ReprintLayout),
                ReprintLabel = view.FindViewById<TextView>(Resource.Id.ReprintLabel),
                AssetsReprintQuantity = view.FindViewById<TextView>(Resource.Id.AssetsReprintQuantity),
                DecrementReprintQuantity = view.FindViewById<ImageView>(Resource.Id.DecrementReprintQuantity),
                IncrementReprintQuantity = view.FindViewById<ImageView>(Resource.Id.IncrementReprintQuantity),

                ReprintReasonLayout = view.FindViewById<RelativeLayout>(Resource.Id.ReprintReasonLayout),
                ReprintReason = view.FindViewById<TextView>(Resource.Id.ReprintReason),
            };

            var printQuantityEditText = view.FindViewById<EditText>(Resource.Id.PrintQuantity);

            // The change callback reads vm.PrintQuantityChanged at the time of each change, so it
            // follows whichever item is currently bound. BindInput ties this input to the EditText
            // through the activity.
            var printQuantityInput = new IntegerInput(null, value => vm.PrintQuantityChanged?.Invoke(value));
            activity.BindInput(printQuantityEditText, printQuantityInput);

            vm.PrintQuantityInput = printQuantityInput;

            vm.DecrementPrintQuantity.Click += (sender, args) => vm.DecrementPrintQuantityClick?.Invoke();
            vm.IncrementPrintQuantity.Click += (sender, args) => vm.IncrementPrintQuantityClick?.Invoke();

            var reprintQuantityEditText = view.FindViewById<EditText>(Resource.Id.ReprintQuantity);

            // Same forwarding as the print input, routed to ReprintQuantityChanged.
            var reprintQuantityInput = new IntegerInput(null, value => vm.ReprintQuantityChanged?.Invoke(value));
            activity.BindInput(reprintQuantityEditText, reprintQuantityInput);

            vm.ReprintQuantityInput = reprintQuantityInput;

            vm.DecrementReprintQuantity.Click += (sender, args) => vm.DecrementReprintQuantityClick?.Invoke();
            vm.IncrementReprintQuantity.Click += (sender, args) => vm.IncrementReprintQuantityClick?.Invoke();

            vm.ReprintReason.Click += (sender, args) => vm.ReprintReasonClicked?.Invoke();

            return vm;
        }

        /// <summary>
        /// Returns without binding when vm is null.
        /// </summary>
        protected override void PopulateViewModel(ViewModel vm, PrintableLabelQuantity quantity)
        {
            if (vm == null)
            {
                return;
            }

            vm.PrintableLabelQuantity = quantity;

            vm.Description.Text = quantity.DisplayDescription;

            // Example: with tracking on and MaxPrintQuantity 3, the row shows 3 and caps the count
            // at 3. With tracking off and TotalAssetQuantity 5, the row shows 5 and the cap is
            // int.MaxValue. A value of 0 hides the print section and skips wiring its inputs.
            var assetsPrintQuantity = this.trackReprints ? quantity.MaxPrintQuantity : quantity.TotalAssetQuantity;
            var maxPrintQuantity = this.trackReprints ? quantity.MaxPrintQuantity : int.MaxValue;

            vm.PrintLayout.SetVisibility(assetsPrintQuantity > 0);
            if (assetsPrintQuantity > 0)
            {
                PopulatePrintInputs(vm, quantity, assetsPrintQuantity, maxPrintQuantity);
            }

            // The reason layout shares the reprint section's visibility, so reasons appear only
            // with tracking on and MaxReprintQuantity above zero.
            var isReprint = this.trackReprints && (quantity.MaxReprintQuantity > 0);
            vm.ReprintLayout.SetVisibility(isReprint);
            vm.ReprintReasonLayout.SetVisibility(isReprint);
            if (isReprint)
            {
                PopulateReprintInputs(vm, quantity, quantity.MaxReprintQuantity);
            }

            // Captures this item, so a tap on the row's reason text passes the item bound now.
            // This is set even when the reprint section is hidden.
            vm.ReprintReasonClicked = async () => await this.onReprintSelected(quantity);
        }

        /// <summary>
        /// Sets the print section's texts and limits, then replaces the button and text-change
        /// delegates with closures over this vm and maxPrintQuantity.
        /// </summary>
        private void PopulatePrintInputs(ViewModel vm, PrintableLabelQuantity quantity, int assetsPrintQuantity, int maxPrintQuantity)
        {
            vm.PrintLabel.Text = LocalizableStrings.LabelPrint;
            vm.AssetsPrintQuantity.Text = assetsPrintQuantity.ToCultureString();
            vm.PrintQuantityInput.MinimumValue = 0;
            vm.PrintQuantityInput.MaximumValue = maxPrintQuantity;
            vm.PrintQuantityInput.Value = quantity.PrintQuantity.ToCultureString();

            vm.DecrementPrintQuantityClick = () =>
            {
                // vm.PrintQuantity is the input's current text parsed, or -1 if it does not parse.
                // It is passed to Counter with the bounds 0 and maxPrintQuantity.
                var printQuantity = Counter.DecrementQuantity(vm.PrintQuantity, 0, maxPrintQuantity);
                UpdatePrintQuantityInput(vm, printQuantity);
            };

            vm.IncrementPrintQuantityClick = () =>
            {
                var printQuantity = Counter.IncrementQuantity(vm.PrintQuantity, maxPrintQuantity);
                UpdatePrintQuantityInput(vm, printQuantity);
            };

            // Typed text updates the item only when it parses as an integer. It then reports the
            // item through labelUpdated but does not refresh the list, unlike the button path.
            vm.PrintQuantityChanged = quantityString =>
            {
                PrintQuantityChanged(quantityString, q =>
                {
                    vm.PrintableLabelQuantity.PrintQuantity = q;

                    this.labelUpdated?.Invoke(vm.PrintableLabelQuantity);
                });
            };
        }

        /// <summary>
        /// Shared parser for both inputs. Text that is empty or not an integer is ignored, leaving
        /// the item's stored quantity unchanged.
        /// </summary>
        private void PrintQuantityChanged(string quantityString, Action<int> setProperty)
        {
            if (int.TryParse(quantityString, out var quantity))
            {
                setProperty(quantity);
            }
        }

        /// <summary>
        /// Mirrors PopulatePrintInputs for reprints, with limits taken from the item's
        /// MaxReprintQuantity. The button closures reread that limit from vm.PrintableLabelQuantity
        /// at click time.
        /// </summary>
        private void PopulateReprintInputs(ViewModel vm, PrintableLabelQuantity quantity, int maxReprintQuantity)
        {
            vm.ReprintLabel.Text = LocalizableStrings.LabelReprint;
            vm.AssetsReprintQuantity.Text = quantity.MaxReprintQuantity.ToCultureString();
            vm.ReprintQuantityInput.MinimumValue = 0;
            vm.ReprintQuantityInput.MaximumValue = quantity.MaxReprintQuantity;
            vm.ReprintQuantityInput.Value = quantity.ReprintQuantity.ToCultureString();

            vm.DecrementReprintQuantityClick = () =>
            {
                var reprintQuantity = Counter.DecrementQuantity(vm.ReprintQuantity, 0, vm.PrintableLabelQuantity.MaxReprintQuantity);
                UpdateReprintQuantityInput(vm, reprintQuantity);
            };

            vm.IncrementReprintQuantityClick = () =>
            {
                var reprintQuantity = Counter.IncrementQuantity(vm.ReprintQuantity, vm.PrintableLabelQuantity.MaxReprintQuantity);
                UpdateReprintQuantityInput(vm, reprintQuantity);
            };

            // Unlike the print path, a typed reprint quantity is stored without calling
            // labelUpdated.
            vm.ReprintQuantityChanged = quantityString =>
            {
                PrintQuantityChanged(quantityString, q =>
                {
                    vm.PrintableLabelQuantity.ReprintQuantity = q;
                });
            };

            // Example: ReprintQuantity 2 with no reason text shows the missing-reason message, in
            // red when IsMissingRequiredReprintReason is true. ReprintQuantity 0 passes null to
            // the reason line.
            if (this.trackReprints && quantity.ReprintQuantity > 0)
            {
                var reason = GetReprintReasonText(quantity.ReprintReason?.Reason);
                vm.ReprintReason.SetTextAndVisibility(reason);
                vm.ReprintReason.SetTextColor(quantity.IsMissingRequiredReprintReason ? Color.Red : Color.DarkGreen);
            }
            else
            {
                vm.ReprintReason.SetTextAndVisibility(null);
            }
        }

        /// <summary>
        /// Button path: updates the input text and the item and reports the item. It then calls
        /// NotifyDataSetChanged so the list redraws its rows from the updated data.
        /// </summary>
        private void UpdatePrintQuantityInput(ViewModel vm, int printQuantity)
        {
            vm.PrintQuantityInput.Value = printQuantity.ToCultureString();
            vm.PrintableLabelQuantity.PrintQuantity = printQuantity;

            this.labelUpdated?.Invoke(vm.PrintableLabelQuantity);
            this.NotifyDataSetChanged();
        }

        private void UpdateReprintQuantityInput(ViewModel vm, int reprintQuantity)
        {
            vm.ReprintQuantityInput.Value = reprintQuantity.ToCultureString();
            vm.PrintableLabelQuantity.ReprintQuantity = reprintQuantity;

            this.labelUpdated?.Invoke(vm.PrintableLabelQuantity);
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Returns the missing-reason message when reason has no value, otherwise the label
        /// formatted with the reason.
        /// </summary>
        private static string GetReprintReasonText(string reason)
        {
            if (!reason.HasValue())
            {
                return LocalizableStrings.MissingReprintReason;
            }

            return LocalizableStrings.ReprintReasonWithLabelX0.FormatUsing(reason);
        }

        /// <summary>
        /// Per-row holder for the controls found once in CreateViewModel, the item last bound, and
        /// the delegates that PopulateViewModel swaps for each item.
        /// </summary>
        public class ViewModel
        {
            public PrintableLabelQuantity PrintableLabelQuantity { get; set; }
            public TextView Description { get; set; }
            public RelativeLayout PrintLayout { get; set; }
            public TextView PrintLabel { get; set; }
            public TextView AssetsPrintQuantity { get; set; }
            public IntegerInput PrintQuantityInput { get; set; }
            public ImageView DecrementPrintQuantity { get; set; }
            public ImageView IncrementPrintQuantity { get; set; }
            public RelativeLayout ReprintLayout { get; set; }
            public TextView ReprintLabel { get; set; }
            public TextView AssetsReprintQuantity { get; set; }
            public IntegerInput ReprintQuantityInput { get; set; }
            public ImageView DecrementReprintQuantity { get; set; }
            public ImageView IncrementReprintQuantity { get; set; }
            public RelativeLayout ReprintReasonLayout { get; set; }
            public TextView ReprintReason { get; set; }

            public Action DecrementPrintQuantityClick { get; set; }
            public Action IncrementPrintQuantityClick { get; set; }
            public Action<string> PrintQuantityChanged { get; set; }

            public Action DecrementReprintQuantityClick { get; set; }
            public Action IncrementReprintQuantityClick { get; set; }
            public Action<string> ReprintQuantityChanged { get; set; }
            public Action ReprintReasonClicked { get; set; }

            /// <summary>
            /// Parsed from the input's current text. It is -1 when the text is not an integer, such
            /// as an empty field.
            /// </summary>
            public int PrintQuantity
            {
                get
                {
                    if (!int.TryParse(this.PrintQuantityInput.Value, out var printQuantity))
                    {
                        printQuantity = -1;
                    }

                    return printQuantity;
                }
            }

            public int ReprintQuantity
            {
                get
                {
                    if (!int.TryParse(this.ReprintQuantityInput.Value, out var reprintQuantity))
                    {
                        reprintQuantity = -1;
                    }

                    return reprintQuantity;
                }
            }
        }
    }
}
