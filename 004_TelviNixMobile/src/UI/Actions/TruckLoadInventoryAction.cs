/*
 * Holds a truck load inventory and the data needed to amend, sign and print it. Line items,
 * amendment dates and reason, signer name and signature are stored in the action's data under
 * fixed keys. Grouped views of the line items are derived for on-screen summary, record printing
 * and manifest templates. Each view is cached until LineItems is assigned again. The action passes
 * itself to the thermal and HTML manifest services, which read those views to build print jobs,
 * display HTML or the text stored at sync.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.TruckLoadInventory;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
	/// <summary>
	/// An action that supports both HTML and thermal printing; its printing members only delegate
	/// to the injected manifest services, which read back the properties below.
	/// </summary>
	public class TruckLoadInventoryAction : BaseAction, IActionSupportsHtmlAndThermalPrinting
	{
		private readonly DeviceConfig deviceConfig;
		private readonly ThermalTruckManifestService thermalManifestService;
		private readonly HtmlTruckManifestService htmlManifestService;

		/// <summary>
		/// Caches for the three derived views, built on first read and cleared together in the
		/// LineItems setter.
		/// </summary>
		private List<TruckLoadInventoryLineItem> summaryItemsCache;
		private List<TruckLoadInventoryLineItem> printItemsForRecordCache;
		private List<TruckLoadInventoryLineItem> printItemsForTemplateCache;

		/// <summary>
		/// Keys under which values are kept in the action data, so they persist with the action
		/// state rather than in fields.
		/// </summary>
		private const string InventoryLineItemsKey = "TruckLoadInventory_LineItems";
		private const string AmendStartDateKey = "TruckLoadInventory_AmendStartDate";
		private const string AmendEndDateKey = "TruckLoadInventory_AmendEndDate";
		private const string AmendReasonKey = "TruckLoadInventory_AmendReason";
		private const string SignatureDataKey = "TruckLoadInventory_SignatureData";
		private const string SignersNameDataKey = "TruckLoadInventory_SignersName";

		public TruckLoadInventoryAction(
			MobileAction action,
			ActionConfig config,
			ActionState state,
			IGeolocationService geolocationService)
			: base(action, config, state, geolocationService)
		{
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
			thermalManifestService = IoC.Resolve<ThermalTruckManifestService>();
			htmlManifestService = IoC.Resolve<HtmlTruckManifestService>();
		}

		public IEnumerable<TruckLoadInventoryLineItem> UnsavedAmendItems
		{
			// Yields only lines that are both amended and not yet saved, in LineItems' sort order.
			get { return LineItems.Where(li => li.AmendedLineItem && li.IsUnsavedAmendItem); }
		}

		public List<TruckLoadInventoryLineItem> LineItems
		{
			get
			{
				// Returns null when nothing has been stored, and every derived view below then
				// yields null as well.
				var lineItems = GetActionData<List<TruckLoadInventoryLineItem>>(InventoryLineItemsKey);
				if (lineItems == null)
					return null;

				// Each read builds a new sorted list: original lines come before amended ones
				// (false sorts first), then by product name, lot and quantity; later grouping and
				// First() calls depend on this order.
				return lineItems
					.OrderBy(li => li.AmendedLineItem)
					.ThenBy(li => li.ProductCodeName)
					.ThenBy(li => li.LotNumber)
					.ThenBy(li => li.QuantityOnTruck)
					.ToList();
			}
			set
			{
				// Clearing the caches before storing makes the next read of each derived view
				// rebuild from the new items; this setter is the only place the caches are reset.
				summaryItemsCache = null;
				printItemsForRecordCache = null;
				printItemsForTemplateCache = null;
				SetActionData(InventoryLineItemsKey, value);
			}
		}

		public DateTime AmendStartDate
		{
			get { return GetActionData<DateTime>(AmendStartDateKey); }
			set { SetActionData(AmendStartDateKey, value); }
		}

		public DateTime AmendEndDate
		{
			get { return GetActionData<DateTime>(AmendEndDateKey); }
			set { SetActionData(AmendEndDateKey, value); }
		}

		public string AmendReason
		{
			get { return GetActionData<string>(AmendReasonKey); }
			set { SetActionData(AmendReasonKey, value); }
		}

		/// <summary>
		/// Sums the selected lines per product code and hard-good flag and returns the first group,
		/// or null when nothing is selected. After SetLineItemsAsSelected only one combination is
		/// selected, so selected lines of 3 and 2 give one item with QuantityOnTruck 5.
		/// </summary>
		public TruckLoadAmendLineItem TruckLoadAmendLineItem => LineItems
			.Where(li => li.Selected)
			.GroupBy(item => new {item.ProductCodeId, item.ProductCodeName, item.ProductCodeDescription, item.IsHardGood})
			.Select(group => new TruckLoadAmendLineItem()
			{
				ProductCodeId = group.Key.ProductCodeId,
				ProductCodeName = group.Key.ProductCodeName,
				ProductCodeDescription = group.Key.ProductCodeDescription,
				IsHardGood = group.Key.IsHardGood,
				QuantityOnTruck = group.Sum(item => item.QuantityOnTruck)
			}).FirstOrDefault();

		public List<TruckLoadInventoryLineItem> SummaryItems
		{
			get
			{
				// One entry per product code, description and hard-good flag, with quantities
				// summed; lines of 4 and -1 for the same product give 3. Entries with zero or
				// negative totals are kept here.
				return summaryItemsCache ?? (summaryItemsCache = LineItems?
					.GroupBy(item => new {item.ProductCodeId, item.ProductCodeName, item.ProductCodeDescription, item.IsHardGood})
					.Select(group => new TruckLoadInventoryLineItem
					{
						ProductCodeId = group.Key.ProductCodeId,
						ProductCodeName = group.Key.ProductCodeName,
						ProductCodeDescription = group.Key.ProductCodeDescription,
						IsHardGood = group.Key.IsHardGood,
						QuantityOnTruck = group.Sum(item => item.QuantityOnTruck)
					}).ToList());
			}
		}

		public List<TruckLoadInventoryLineItem> PrintItemsForRecord
		{
			get
			{
				// Excludes hard goods and groups by empty flag, product code and shipping name.
				// Only the quantity is summed; every other field comes from the group's first line
				// in LineItems order.
				return printItemsForRecordCache ?? (printItemsForRecordCache = LineItems?
					.Where(li => !li.IsHardGood)
					.GroupBy(item => new {item.IsEmpty, item.ProductCodeId, item.ProperShippingName})
					.Select(group => new TruckLoadInventoryLineItem
					{
						ErGuideNumber = group.First().ErGuideNumber,
						IsEmpty = group.Key.IsEmpty,
						Package = group.First().Package,
						PackingGroup = group.First().PackingGroup,
						ProductCodeDescription = group.First().ProductCodeDescription,
						ProductCodeId = group.Key.ProductCodeId,
						ProductCodeName = group.First().ProductCodeName,
						ProperShippingName = group.Key.ProperShippingName,
						QuantityOnTruck = group.Sum(item => item.QuantityOnTruck),
						ReportableQuantity = group.First().ReportableQuantity,
						SpecialPermitNumber = group.First().SpecialPermitNumber,
						TripNumber = group.First().TripNumber
					}).ToList());
			}
		}

		public List<TruckLoadInventoryLineItem> PrintItemsForTemplate
		{
			get
			{
				// Excludes hard goods and groups by hazard attributes. Each attribute is taken
				// from the full product code when one is set, otherwise from the line itself, so
				// lines of different products with the same resolved attributes merge into one
				// manifest row.
				return printItemsForTemplateCache ?? (printItemsForTemplateCache = LineItems?
					.Where(li => !li.IsHardGood)
					.GroupBy(item => new
					{
						ErGuideNumber = item.FullProductCode == null ? item.ErGuideNumber : item.FullProductCodeErGuideNumber,
						Package = item.FullProductCode == null ? item.Package : item.FullProductCodePackage,
						PackingGroup = item.FullProductCode == null ? item.PackingGroup : item.FullProductCodePackingGroup,
						ReportableQuantity = item.FullProductCode == null ? item.ReportableQuantity : item.FullProductCodeReportableQuantity,
						ProperShippingName = item.FullProductCode == null ? item.ProperShippingName : item.FullProductCodeProperShippingName.HasValue() ? item.FullProductCodeProperShippingName : item.FullProductCode.CatGrpTypeName,
						UNHazardIdentifier = item.FullProductCode == null ? item.ProductCode?.UNHazardIdentifier : item.FullProductCode.UNHazardIdentifier,
						UNNumber = item.FullProductCode == null ? item.ProductCode?.UNNumber : item.FullProductCode.UNNumber
					})
					.Select(group =>
					{
						// Cylinder counts are multiplied by pack quantity, so 4 full lines with a
						// pack quantity of 6 count as 24 full cylinders.
						var result = new TruckLoadInventoryLineItem
						{
							EmptyCylinderQuantity = group.Where(item => item.IsEmpty).Sum(item => item.QuantityOnTruck * EffectivePackQuantity(item)),
							FullCylinderQuantity = group.Where(item => !item.IsEmpty).Sum(item => item.QuantityOnTruck * EffectivePackQuantity(item))
						};

						var qty = group.Sum(item => item.QuantityOnTruck);

						// Weights are computed per product code inside the group using the first
						// line's empty flag and unit weights for the whole subgroup. For example,
						// 3 full units at a unit full weight of 20 give FullWeight 60 and
						// EmptyWeight 0, while the AllItems values ignore the flag and apply both
						// unit weights to all 3.
						var weightBreakdown = group.GroupBy(i => i.ProductCodeId)
							.Select(pcGroup =>
							{
								var totalQtyForPc = pcGroup.Sum(i => i.QuantityOnTruck);
								// A product code whose net quantity is zero or negative
								// contributes no weight at all, so it cannot lower the group's
								// totals.
								if (totalQtyForPc <= 0)
								{
									return new
									{
										EmptyWeight = 0m, FullWeight = 0m,
										FpcEmptyWeight = 0m, FpcFullWeight = 0m,
										AllItemsFullWeight = 0m, AllItemsEmptyWeight = 0m,
										AllItemsFpcFullWeight = 0m, AllItemsFpcEmptyWeight = 0m
									};
								}
								var first = pcGroup.First();
								var isEmpty = first.IsEmpty;
								return new
								{
									EmptyWeight = isEmpty ? first.UnitEmptyWeight * totalQtyForPc : 0m,
									FullWeight = isEmpty ? 0m : first.UnitFullWeight * totalQtyForPc,
									FpcEmptyWeight = isEmpty ? first.UnitFullProductCodeEmptyWeight * totalQtyForPc : 0m,
									FpcFullWeight = isEmpty ? 0m : first.UnitFullProductCodeFullWeight * totalQtyForPc,
									AllItemsFullWeight = first.UnitFullWeight * totalQtyForPc,
									AllItemsEmptyWeight = first.UnitEmptyWeight * totalQtyForPc,
									AllItemsFpcFullWeight = first.UnitFullProductCodeFullWeight * totalQtyForPc,
									AllItemsFpcEmptyWeight = first.UnitFullProductCodeEmptyWeight * totalQtyForPc
								};
							})
							.ToList();

						// Group weights are the sums of the per-product-code figures computed
						// above.
						result.EmptyWeight = weightBreakdown.Sum(x => x.EmptyWeight);
						result.FullWeight = weightBreakdown.Sum(x => x.FullWeight);
						result.FullProductCodeEmptyWeight = weightBreakdown.Sum(x => x.FpcEmptyWeight);
						result.FullProductCodeFullWeight = weightBreakdown.Sum(x => x.FpcFullWeight);
						result.AllItemsFullWeight = weightBreakdown.Sum(x => x.AllItemsFullWeight);
						result.AllItemsEmptyWeight = weightBreakdown.Sum(x => x.AllItemsEmptyWeight);
						result.AllItemsFullProductCodeFullWeight = weightBreakdown.Sum(x => x.AllItemsFpcFullWeight);
						result.AllItemsFullProductCodeEmptyWeight = weightBreakdown.Sum(x => x.AllItemsFpcEmptyWeight);

						result.QuantityOnTruck = qty;
						// Text fields that may differ across the merged lines become comma-joined
						// lists of their distinct non-blank values.
						result.FullProductCodeName = JoinDistinctValues(group, item => item.FullProductCode?.Name);
						result.FullProductCodePackQuantities = JoinDistinctValues(group, item => item.FullProductCodePackQuantity.ToString(CultureInfo.InvariantCulture));
						result.FullProductCodeSpecialPermitNumber = JoinDistinctValues(group, item => item.FullProductCodeSpecialPermitNumber);
						result.CatGrpType = JoinDistinctValues(group, item => item.ProductCode?.CatGrpTypeName);
						result.ProductCodeDescription = JoinDistinctValues(group, item => item.ProductCodeDescription);
						result.ProductCodeName = JoinDistinctValues(group, item => item.ProductCodeName);
						result.ProductCodePackQuantities = JoinDistinctValues(group, item => item.ProductCodePackQuantity.ToString(CultureInfo.InvariantCulture));
						result.SpecialPermitNumber = JoinDistinctValues(group, item => item.SpecialPermitNumber);
						result.TripNumber = JoinDistinctValues(group, item => item.TripNumber);

						// Both the full-product-code and plain variants receive the resolved key
						// value, so a template reading either gets the same text.
						result.FullProductCodeErGuideNumber = group.Key.ErGuideNumber;
						result.ErGuideNumber = group.Key.ErGuideNumber;
						result.FullProductCodePackage = group.Key.Package;
						result.Package = group.Key.Package;
						result.FullProductCodePackingGroup = group.Key.PackingGroup;
						result.PackingGroup = group.Key.PackingGroup;
						result.FullProductCodeReportableQuantity = group.Key.ReportableQuantity;
						result.ReportableQuantity = group.Key.ReportableQuantity;
						result.ProperShippingName = group.Key.ProperShippingName;
						result.UNHazardIdentifier = group.Key.UNHazardIdentifier;
						result.UNNumber = group.Key.UNNumber;

						return result;
					})
					.Where(li => li.QuantityOnTruck > 0)
					.ToList());
			}
		}

		/// <summary>
		/// Prefers the full product code's pack quantity, then the product code's, when greater
		/// than 1; otherwise 1. Full 1 and product 12 gives 12; both 0 gives 1.
		/// </summary>
		private static decimal EffectivePackQuantity(TruckLoadInventoryLineItem item)
		{
			if (item.FullProductCodePackQuantity > 1)
				return item.FullProductCodePackQuantity;
			if (item.ProductCodePackQuantity > 1)
				return item.ProductCodePackQuantity;
			return 1;
		}

		/// <summary>
		/// Blank values are skipped, duplicates removed and the rest sorted, so "B", "", "A", "B"
		/// gives "A,B".
		/// </summary>
		private static string JoinDistinctValues(IEnumerable<TruckLoadInventoryLineItem> group, System.Func<TruckLoadInventoryLineItem, string> selector)
			=> string.Join(",", group.Select(selector).Where(v => !string.IsNullOrWhiteSpace(v)).Distinct().OrderBy(v => v));

		public void SetLineItemsAsSelected(int productCodeId, bool isHardGood)
		{
			// Sets Selected on every line: true only for lines matching both the product code and
			// the hard-good flag, so any earlier selection is cleared. TruckLoadAmendLineItem
			// reads this selection.
			LineItems.ForEach(li => li.Selected = li.ProductCodeId == productCodeId && li.IsHardGood == isHardGood);
		}

		public string SignersName
		{
			get { return GetActionData<string>(SignersNameDataKey); }
			set { SetActionData(SignersNameDataKey, value); }
		}

		public SignatureData SignatureData
		{
			get { return GetActionData<SignatureData>(SignatureDataKey); }
			set
			{
				SetActionData(SignatureDataKey, value);
			}
		}

		/// <summary>
		/// Unlike the other properties, PrintedDate lives only on this instance and is not written
		/// to the action data.
		/// </summary>
		public DateTime? PrintedDate { get; set; }

		/// <summary>
		/// The thermal service builds the jobs from this action's properties for the given printer
		/// language.
		/// </summary>
		public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
			=> thermalManifestService.CreatePrintJobsFor(this, language);

		private const string HasSignatureDataKey = "TruckLoadInventory_HasSignature";

		public bool HasSignature
		{
			get { return GetActionData<bool>(HasSignatureDataKey); }
			set { SetActionData(HasSignatureDataKey, value); }
		}

		/// <summary>
		/// Thermal printing and HTML output are enabled only when the device configuration holds
		/// the matching template.
		/// </summary>
		public bool IsThermalReceiptPrintingEnabled => deviceConfig.ThermalTruckManifestTemplate.HasValue();
		public bool HtmlTemplateHasValue => deviceConfig.HtmlTruckManifestTemplate.HasValue();
		public bool RequiresDeliveryCounter => false;

		public string GetHtmlDocument()
			=> htmlManifestService.CreateHtmlDocumentForDisplay(this);

		/// <summary>
		/// Returns the manifest content to store at sync, preferring the HTML template over the
		/// thermal one. It returns null when neither template is configured or generation throws; a
		/// thrown exception is reported to the event tracker rather than passed on.
		/// </summary>
		public string GetFormattedManifestContent()
		{
			try
			{
				if (deviceConfig.HtmlTruckManifestTemplate.HasValue())
					return htmlManifestService.CreateHtmlDocumentForSync(this);
				if (deviceConfig.ThermalTruckManifestTemplate.HasValue())
					return thermalManifestService.CreateTextOnlyDocumentFor(this);
			}
			catch (Exception ex)
			{
				IoC.Resolve<IEventTracker>().TrackEvent("Failed to generate text-only manifest", ex.ToString(), null);
			}
			return null;
		}
	}
}
