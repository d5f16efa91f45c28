/*
 * Drives a measurement entry component: free text typed by the user is parsed into a nullable
 * numeric value according to the configured data type, and an optional picker chooses its unit of
 * measure. The constructor resolves services and then runs Initialize, which builds the list of
 * selectable units, may choose a default unit and connects the input and picker to the adapter.
 * Both text edits and unit picks raise MeasurementChanged with the current Measurement. Assigning
 * Measurement pushes a value and unit back into the input and the unit label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class CollectMeasurementComponentController : BaseComponentController<ICollectMeasurementComponentAdapter, IAdapter>
{
	private readonly IUnitOfMeasureConverterFactory uomConverterFactory;
	private readonly CollectMeasurementOptions options;
	private readonly INavigationProvider navigationProvider;
	private readonly UnitOfMeasureRepository unitOfMeasureRepository;
	private List<UnitOfMeasure> unitsOfMeasure;
	private Input<string> measurementInput;
	private decimal? currentValue;
	private UnitOfMeasure currentUoM;

	public CollectMeasurementComponentController(ICollectMeasurementComponentAdapter adapter, IAdapter parentAdapter, CollectMeasurementOptions options, UnitOfMeasure initialUnitOfMeasure = null)
		: base(adapter, parentAdapter)
	{
		this.options = options;
		navigationProvider = IoC.Resolve<INavigationProvider>();
		unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
		uomConverterFactory = IoC.Resolve<IUnitOfMeasureConverterFactory>();
		currentUoM = initialUnitOfMeasure;

		Initialize();
	}

	public Measurement Measurement
	{
		// No value gives null; otherwise the value is rounded to six decimal places, so 1.23456789
		// becomes 1.234568.
		get =>
			currentValue is null
				? null
				: new Measurement {Value = Math.Round(currentValue.Value, 6), UnitOfMeasure = currentUoM};
		set
		{
			// A null measurement clears the value but keeps the current unit, because the unit is
			// only replaced when one is supplied.
			currentValue = value?.Value;
			if (value?.UnitOfMeasure != null)
			{
				currentUoM = value.UnitOfMeasure;
			}

			// Relies on measurementInput created by Initialize, which the constructor runs before
			// any caller can use this setter.
			measurementInput.Value = currentValue?.ToCultureString();
			Adapter.UnitOfMeasureCode = currentUoM?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
		}
	}

	private void Initialize()
	{
		if (options.UnitOfMeasureTypes != null
		    && options.UnitOfMeasureTypes.Any())
		{
			unitsOfMeasure = new List<UnitOfMeasure>();
			var allUnitsOfMeasure = unitOfMeasureRepository.GetAllByTypes(options.UnitOfMeasureTypes);
			// With a target unit, the target itself is kept without a converter lookup, and any
			// other unit is kept only if the factory returns a converter from it to the target.
			if (options.ConvertibleToUomId.HasValue)
			{
				var convertibleUnitsOfMeasure = new List<UnitOfMeasure>();
				foreach (var uom in allUnitsOfMeasure)
				{
					if (uom.Id != options.ConvertibleToUomId.Value)
					{
						var converter = uomConverterFactory.Create(uom.Id, options.ConvertibleToUomId.Value);
						if (converter is null)
						{
							continue;
						}
					}

					convertibleUnitsOfMeasure.Add(uom);
				}

				unitsOfMeasure = convertibleUnitsOfMeasure;
			}
			else
			{
				unitsOfMeasure = allUnitsOfMeasure;
			}

			// The repository default is used only when exactly one unit type is configured; with
			// several types the initial unit, if any, stays.
			if (options.SetUnitOfMeasureToDefault
			    && options.UnitOfMeasureTypes.Length == 1)
			{
				currentUoM = unitOfMeasureRepository.GetDefaultUnitOfMeasure(options.UnitOfMeasureTypes.Single());
				// When the default cannot be converted to the target, the target unit is used
				// instead, or null if it is not in the list.
				if (options.ConvertibleToUomId.HasValue && unitsOfMeasure.All(u => u.Id != currentUoM.Id))
				{
					currentUoM = unitsOfMeasure.SingleOrDefault(u => u.Id == options.ConvertibleToUomId);
				}
			}

			// Shows the unit's code, or the prompt text when no unit is chosen yet.
			Adapter.UnitOfMeasureCode = currentUoM?.Code ?? LocalizableStrings.UnitOfMeasurePrompt;
		}

		// The unit picker is hidden when no unit types are configured, in which case
		// unitsOfMeasure is never built.
		Adapter.UnitOfMeasureVisible = options.UnitOfMeasureTypes != null
		                               && options.UnitOfMeasureTypes.Any();

		Adapter.UnitOfMeasureClicked = UnitOfMeasureClicked;

		measurementInput = new Input<string>(null,
			value =>
			{
				if (options.DataType == UnitOfMeasureDataTypes.Decimal)
				{
					currentValue = value.ToNullableDecimal();
				}
				else
				{
					// Empty text clears the value. Other text that is not an integer leaves the
					// previous value in place, but the change is still reported.
					if (int.TryParse(value, out var integer))
					{
						currentValue = integer;
					}
					else if (string.IsNullOrWhiteSpace(value))
					{
						currentValue = null;
					}
				}
				// Raised after every text change, including text that was rejected and left the
				// value unchanged.
				MeasurementChanged?.Invoke(Measurement);
			});
		Adapter.Measurement = measurementInput;

		Adapter.Precision = options.Precision;
		Adapter.DataType = options.DataType;
	}

	public Action<Measurement> MeasurementChanged { private get; set; }

	private async Task UnitOfMeasureClicked()
	{
		var searchOptions = new SearchOptions
		{
			Label = LocalizableStrings.ViewTitleSelectUnitOfMeasure,
			SearchType = SearchType.CustomList,
			SearchPlaceholder = LocalizableStrings.PlaceholderSearchUnitsOfMeasure,
			NoDataMessage = LocalizableStrings.SearchUnitsOfMeasureNoDataMessage,
			Items = unitsOfMeasure.Cast<ISelectableItem>().ToList(),
			SelectedItem = currentUoM,
			OnlyShowSelectedItem = false
		};

		var result = await navigationProvider.ShowModalAsync<SelectItemResult<UnitOfMeasure>>(ParentAdapter, MobileViews.SelectUnitOfMeasure, searchOptions);
		// A cancelled or empty selection leaves the unit as it was and raises no change.
		if (result?.Item is null)
		{
			return;
		}

		currentUoM = result.Item;
		Adapter.UnitOfMeasureCode = result.Item.Code;
		MeasurementChanged?.Invoke(Measurement);
	}
}
