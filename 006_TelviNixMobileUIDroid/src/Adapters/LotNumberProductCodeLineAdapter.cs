/*
 * Binds lot-number lines to list rows whose quantity can be stepped with plus and minus icons or
 * typed into an edit field. Each row keys its work on the lot number text shown in it. Both paths
 * find the matching line in the shared list, ask a caller-supplied callback for the new quantity,
 * and write the result back into that line. state holds the caller's list itself rather than a
 * copy, so these writes land on the caller's line objects, and PopulateViewModel reads them back
 * when a row is rebound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class LotNumberProductCodeLineAdapter : BaseListAdapter<LotNumberProductCodeLine, LotNumberProductCodeLineAdapter.ViewModel>
    {
        /// <summary>
        /// Called with a step of 1 or -1 and the row's lot number, and returns the quantity to
        /// store; if it is null, step clicks leave the quantity unchanged.
        /// </summary>
        private readonly Func<decimal, string, decimal> lotQuantityChanged;
        private readonly List<LotNumberProductCodeLine> state;
        /// <summary>
        /// Called with a parsed typed quantity and the lot number; if it is null, the stored
        /// quantity stays as it was.
        /// </summary>
        private readonly Func<decimal, string, decimal> setLotQuantity;
        /// <summary>
        /// Number of decimal places allowed in typed input; zero or less applies no input limit.
        /// </summary>
        private readonly int maximumPrecisionAllowed;

        public LotNumberProductCodeLineAdapter(Activity context, List<LotNumberProductCodeLine> data,
            Func<decimal, string, decimal> lotQuantityChanged,
            Func<decimal, string, decimal> setLotQuantity,
            int maximumPrecisionAllowed)
            : base(context, data, Resource.Layout.listItem_lot_number_product_code_line)
        {
			state = data;
            this.lotQuantityChanged = lotQuantityChanged;
            this.setLotQuantity = setLotQuantity;
            this.maximumPrecisionAllowed = maximumPrecisionAllowed;
		}

		protected override ViewModel CreateViewModel(Android.Views.View view)
		{
			var vm = new ViewModel 
			{
				LotNumber = view.FindViewById<TextView>(Resource.Id.LotNumberListCellLotNumberTextView),
				AssignedQuantity = view.FindViewById<TextView>(Resource.Id.LotNumberListCellAssignedQuantityTextView)
			};

			// Looked up by the same id as AssignedQuantity, so this is the same view, used as an
			// EditText for its TextChanged event and input filter.
			var quantityEditText = view.FindViewById<EditText>(Resource.Id.LotNumberListCellAssignedQuantityTextView);

            // Detaches the text handler while setting the field, so the programmatic text write is
            // not handled again as typed input. First throws if no line in state has the row's lot
            // number.
            void GetOperation(Operation operation)
            {
                quantityEditText.TextChanged -= OnQuantityEditTextChanged;

                var lotNumberProductCodeLine = state.First(l => l.LotNumber == vm.LotNumber.Text);
                var newQuantity = this.lotQuantityChanged
                    ?.Invoke(operation == Operation.Increment ? 1 : -1, vm.LotNumber.Text);

                lotNumberProductCodeLine.AssignedQuantity = newQuantity ?? lotNumberProductCodeLine.AssignedQuantity;

                vm.AssignedQuantity.Text = lotNumberProductCodeLine.AssignedQuantity.Normalize();

                quantityEditText.TextChanged += OnQuantityEditTextChanged;
            }

            string OnTextChanged(string v)
            {
                // Text that doesn't parse as a decimal, such as an empty field, runs no callback
                // and is returned as typed.
                if (!decimal.TryParse(v, out var quantity))
                    return v;

                var lotNumberProductCodeLine = state.First(l => l.LotNumber == vm.LotNumber.Text);
                var newQuantity = this.setLotQuantity
                    ?.Invoke(quantity, vm.LotNumber.Text);

                lotNumberProductCodeLine.AssignedQuantity = newQuantity ?? lotNumberProductCodeLine.AssignedQuantity;

                return lotNumberProductCodeLine.AssignedQuantity.Normalize();
            }

            // Unsubscribes for the duration of the callback so any text change it causes does not
            // re-enter this handler.
            void OnQuantityEditTextChanged(object? sender, TextChangedEventArgs e)
            {
                quantityEditText.TextChanged -= OnQuantityEditTextChanged;

                OnTextChanged(quantityEditText.Text!);

                quantityEditText.TextChanged += OnQuantityEditTextChanged;
            }

            quantityEditText.TextChanged += OnQuantityEditTextChanged;

            if (this.maximumPrecisionAllowed > 0)
                quantityEditText.LimitToDecimal(new DecimalPrecision(12, this.maximumPrecisionAllowed));

            view.FindViewById<ImageView>(Resource.Id.AssignedQuantityPlus).Click += (_, _) => GetOperation(Operation.Increment);
            view.FindViewById<ImageView>(Resource.Id.AssignedQuantityMinus).Click += (_, _) => GetOperation(Operation.Decrement);

			return vm;
		}

		protected override void PopulateViewModel(ViewModel viewModel, LotNumberProductCodeLine data)
		{
			if (viewModel == null)
				return;

            // Prefers the quantity held in state for this lot and falls back to the bound item's
            // quantity when no state line matches.
            var state = this.state.FirstOrDefault(l => l.LotNumber == data.LotNumber);

            viewModel.LotNumber.Text = data.LotNumber;
            viewModel.AssignedQuantity.Text = state?.AssignedQuantity.Normalize() ?? data.AssignedQuantity.Normalize();
		}

		public class ViewModel
		{
			public TextView LotNumber { get; set; }
			public TextView AssignedQuantity { get; set; }
		}

        private enum Operation
        {
            Increment,
            Decrement
        }
    }
}
