/*
 * Binds each quantity line of a material lot to a row with a type label, an editable quantity and
 * increment and decrement buttons. CreateViewModel wires the view events once per row view, and
 * PopulateViewModel swaps in closures for the line being bound. Every edit path ends in
 * UpdateLine, which rewrites the quantity text and stores the callback's result on the matching
 * line in the shared list.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.UI.Droid.Extensions;
using AndroidX.RecyclerView.Widget;
using static TelviNix.Mobile.Extensions.NumberExtensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class MaterialCodeLotQuantityLineAdapter : BaseListAdapter<MaterialCodeQuantityLotLine, MaterialCodeLotQuantityLineAdapter.ViewModel>
    {
        /// <summary>
        /// Holds the same list reference passed to the base, so the AssignedQuantity values written
        /// here change the caller's line objects.
        /// </summary>
        private readonly List<MaterialCodeQuantityLotLine> state;
        /// <summary>
        /// Receives the new quantity and its line; its return value becomes the line's
        /// AssignedQuantity.
        /// </summary>
        private readonly Func<int, MaterialCodeQuantityLotLine, int> materialQuantityChanged;

        public MaterialCodeLotQuantityLineAdapter(Activity context, List<MaterialCodeQuantityLotLine> data, Func<int, MaterialCodeQuantityLotLine, int> materialQuantityChanged) : base(context, data, Resource.Layout.receive_material_code_lot_react_quantity_line)
        {
            state = data;
            this.materialQuantityChanged = materialQuantityChanged;
        }

        protected override ViewModel CreateViewModel(View view)
        {
            // AssignedQuantity and QuantityEditText are looked up by the same id, so both point to
            // the one quantity field and writing AssignedQuantity.Text raises QuantityEditText's
            // TextChanged.
            var vm = new ViewModel
            {
                MaterialQuantityTypeName = view.FindViewById<TextView>(Resource.Id.material_code_lot_react_quantity_type_text),
                AssignedQuantity =  view.FindViewById<TextView>(Resource.Id.material_code_lot_react_quantity_value),
                Increment = view.FindViewById<ImageView>(Resource.Id.material_code_lot_react_quantity_increment),
                Decrement = view.FindViewById<ImageView>(Resource.Id.material_code_lot_react_quantity_decrement),
                QuantityEditText = view.FindViewById<EditText>(Resource.Id.material_code_lot_react_quantity_value)
            };

            // A named local function, unlike an inline lambda, lets the handler detach and
            // reattach itself by reference.
            void ViewModel_TextChanged(object? sender, Android.Text.TextChangedEventArgs args)
            {
                // Detaching stops UpdateLine's text write from re-raising this handler and
                // recursing.
                vm.QuantityEditText.TextChanged -= ViewModel_TextChanged;

                vm.TextChanged?.Invoke(vm.QuantityEditText.Text!);

                vm.QuantityEditText.TextChanged += ViewModel_TextChanged;

                ((EditText)sender!).SetCursorAtEnd();
            }

            // Event handlers are attached only here, once per view; rebinding replaces only the
            // Action properties, so recycled rows call the current line's logic.
            vm.QuantityEditText.TextChanged += ViewModel_TextChanged;
            vm.Increment.Click += (sender, args) =>
            {
                // Detached so that UpdateLine's text write is not treated as user typing.
                vm.QuantityEditText.TextChanged -= ViewModel_TextChanged;

                vm.IncrementClick?.Invoke();

                vm.QuantityEditText.TextChanged += ViewModel_TextChanged;
            };
            vm.Decrement.Click += (sender, args) =>
            {
                vm.QuantityEditText.TextChanged -= ViewModel_TextChanged;

                vm.DecrementClick?.Invoke();

                vm.QuantityEditText.TextChanged += ViewModel_TextChanged;
            };

            return vm;
        }

        protected override void PopulateViewModel(ViewModel viewModel, MaterialCodeQuantityLotLine data)
        {
            if (viewModel == null)
                return;

            // Matches the line by quantity type, taking the first match; it throws if no line in
            // the list has that type.
            var item = state.First(l => l.MaterialQuantityType == data.MaterialQuantityType);

            viewModel.MaterialQuantityTypeName.Text = data.MaterialQuantityType switch
            {
                MaterialQuantityType.AdditionalQuantity => LocalizableStrings.AdditionalQuantity,
                MaterialQuantityType.DeliveredQuantity => LocalizableStrings.DeliveredQuantity,
                MaterialQuantityType.DestroyedQuantity => LocalizableStrings.DestroyedQuantity,
                MaterialQuantityType.RequestedQuantity => LocalizableStrings.RequestedQuantity,
                MaterialQuantityType.ReturnedQuantity => LocalizableStrings.ReturnedQuantity,
                MaterialQuantityType.UsedQuantity => LocalizableStrings.UsedQuantity,
                _ => string.Empty
            };

            viewModel.MaterialQuantityType = data.MaterialQuantityType;

            viewModel.AssignedQuantity.Text = item.AssignedQuantity.ToCultureString();

            viewModel.DecrementClick = () =>
            {
                // Reads the current value from the field text, so an empty or non-numeric field is
                // passed on as -1, with 0 and 9999 as the other arguments.
                var decrementedSum = Counter.DecrementQuantity(viewModel.Quantity, 0, 9999);
                UpdateLine(viewModel.AssignedQuantity, viewModel.MaterialQuantityType, decrementedSum);
            };

            viewModel.IncrementClick = () =>
            {
                var incementedSum = Counter.IncrementQuantity(viewModel.Quantity, 9999);
                UpdateLine(viewModel.AssignedQuantity, viewModel.MaterialQuantityType, incementedSum);
            };

            viewModel.TextChanged = v =>
            {
                // Non-numeric input counts as 0, so typing "abc" makes UpdateLine rewrite the
                // field to "0".
                if (!int.TryParse(v, out int newValue))
                {
                    newValue = 0;
                }
                UpdateLine(viewModel.AssignedQuantity, viewModel.MaterialQuantityType, newValue);
            };
        }

        private void UpdateLine(TextView textView, MaterialQuantityType materialTypeCode, int newQuantity)
        {
            // The field shows newQuantity even when the callback returns a different stored value.
            textView.Text = newQuantity.ToCultureString();
            var item = state.First(l => l.MaterialQuantityType == materialTypeCode);
            // With no callback, the line keeps its previous AssignedQuantity.
            item.AssignedQuantity = materialQuantityChanged?.Invoke(newQuantity, item) ?? item.AssignedQuantity;
        }

        public class ViewModel
        {
            public TextView MaterialQuantityTypeName { get; set; } = null!;
            public TextView AssignedQuantity { get; set; } = null!;
            public MaterialQuantityType MaterialQuantityType { get; set; }
            public Action DecrementClick { get; set; } = null!;
            public Action IncrementClick { get; set; } = null!;
            public Action<string> TextChanged { get; set; } = null!;
            public ImageView Decrement { get; set; } = null!;
            public ImageView Increment { get; set; } = null!;
            public EditText QuantityEditText { get; set; } = null!;
            /// <summary>
            /// Returns -1 when the field text does not parse as an int.
            /// </summary>
            public int Quantity => int.TryParse(AssignedQuantity.Text, out var value) ? value : -1;
        }
    }
}
