/*
 * Binds each DecimalLine to a row with a name label and a CollectMeasurementComponent set up for
 * decimal entry at one shared precision. Typed values rebuild the line's Measurement and pass
 * through the row's MeasurementChanged delegate, which stores it on the line and raises
 * lineChanged only while the activity reports ActivityValid. Tapping the unit opens a modal list
 * of the allowed units through the navigation provider. A picked unit is written into the line's
 * Measurement, shown as the unit code and reported through lineChanged at once. Every populate
 * reassigns the row's handlers, so a reused row acts on the line last bound to it.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class CollectDecimalListAdapter : BaseListAdapter<DecimalLine, CollectDecimalListAdapter.ViewModel>
    {
        private readonly BaseActivity activity;
        private readonly System.Action<DecimalLine> lineChanged;
        private readonly DecimalPrecision precision;

        private readonly INavigationProvider navigationProvider;
        private readonly List<UnitOfMeasure> allowedUnitsOfMeasure;

        public CollectDecimalListAdapter(BaseActivity context, List<DecimalLine> data, System.Action<DecimalLine> lineChanged,
            DecimalPrecision precision, List<UnitOfMeasure> allowedUnitsOfMeasure)
            : base(context, data, Resource.Layout.collect_decimal_row)
        {
            activity = context;
            this.lineChanged = lineChanged;
            this.precision = precision;
            this.allowedUnitsOfMeasure = allowedUnitsOfMeasure;
            // Resolved once here and reused for every unit picker the rows open.
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        protected override ViewModel CreateViewModel(View view)
        {
            var viewModel = new ViewModel
            {
                DisplayName = view.FindViewById<TextView>(Resource.Id.collect_decimal_employee_name),
                MeasurementComponent = view.FindViewById<CollectMeasurementComponent>(Resource.Id.collect_decimal_measurement_component),
            };

            // These settings are the same for every line, so they are applied once when the row's
            // views are created rather than on each populate.
            viewModel.MeasurementComponent.Precision = precision;
            viewModel.MeasurementComponent.DataType = UnitOfMeasureDataTypes.Decimal;
            // The unit control's visibility follows whether any allowed units were supplied.
            viewModel.MeasurementComponent.UnitOfMeasureVisible = allowedUnitsOfMeasure.HasItems();

            return viewModel;
        }

        /// <summary>
        /// Shows the allowed units modally with the current unit preselected, and returns the
        /// picked unit or null when the modal gives no result.
        /// </summary>
        private async System.Threading.Tasks.Task<UnitOfMeasure> CollectUnitOfMeasure(UnitOfMeasure currentUnitOfMeasure)
        {
            var options = new SearchOptions
            {
                Label = LocalizableStrings.ViewTitleSelectUnitOfMeasure,
                SearchType = SearchType.CustomList,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchUnitsOfMeasure,
                NoDataMessage = LocalizableStrings.SearchUnitsOfMeasureNoDataMessage,
                Items = allowedUnitsOfMeasure.Cast<ISelectableItem>().ToList(),
                SelectedItem = currentUnitOfMeasure,
            };

            var result = (await navigationProvider.ShowModalAsync<SelectItemResult<UnitOfMeasure>>(activity, MobileViews.SelectItem, options));
            return result?.Item;
        }

        protected override void PopulateViewModel(ViewModel viewModel, DecimalLine line)
        {
            if (viewModel == null) return;
            viewModel.Line = line;
            viewModel.DisplayName.Text = line.DisplayName;
            // A line without a unit shows the localized prompt in place of a code.
            viewModel.MeasurementComponent.UnitOfMeasureCode = line.Measurement?.UnitOfMeasure?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
            // A missing measurement or a value of zero or less starts the input empty instead of
            // showing 0.
            viewModel.MeasurementComponent.Measurement = new DecimalInput
                (
                    line.Measurement?.Value > 0m ? line.Measurement.Value : (decimal?)null,
                    s =>
                    {
                        // An existing Measurement is reused so a unit already chosen survives a
                        // value edit, and a new one is made only when the line has none.
                        var measurement = viewModel.Line.Measurement ?? new Measurement();
                        measurement.Value = s.ToDecimalOrDefault();
                        viewModel.MeasurementChanged?.Invoke(measurement);
                    }
                );

            viewModel.MeasurementComponent.UnitOfMeasureClicked = async () =>
            {
                // A null result leaves the line untouched and raises no change.
                var unit = await CollectUnitOfMeasure(viewModel.Line.Measurement?.UnitOfMeasure);
                if (unit != null)
                {
                    var measurement = viewModel.Line.Measurement ?? new Measurement();
                    measurement.UnitOfMeasure = unit;
                    viewModel.Line.Measurement = measurement;
                    viewModel.MeasurementComponent.UnitOfMeasureCode = unit.Code;
                    // Unit changes are reported without the ActivityValid check that value edits
                    // go through.
                    lineChanged?.Invoke(viewModel.Line);
                }
            };

            viewModel.MeasurementChanged = m =>
            {
                // The line takes the new measurement even when the activity isn't valid; only the
                // notification is held back.
                viewModel.Line.Measurement = m;
                if (activity.ActivityValid)
                {
                    lineChanged?.Invoke(line);
                }
            };
        }

        /// <summary>
        /// Per-row holder of the bound line, the row's views and the value-change handler that
        /// PopulateViewModel assigns.
        /// </summary>
        public class ViewModel
        {
            public DecimalLine Line { get; set; }
            public TextView DisplayName { get; set; }
            public CollectMeasurementComponent MeasurementComponent { get; set; }
            public System.Action<Measurement> MeasurementChanged { get; set; }
        }
    }
}
