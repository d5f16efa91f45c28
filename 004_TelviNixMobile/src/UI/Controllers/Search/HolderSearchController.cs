/*
 * Customer search controller whose data source, customer-id rule, scan type and ship-to display
 * are all supplied by the caller. Scans produce a bare row from the tag text. Query results become
 * rows with the name, both ids and, optionally, ship-to address lines from a lazily resolved
 * address repository. Typed unknown values are accepted only if the supplied specification passes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile.UI.Controllers.Search
{
	public class HolderSearchController : SearchController<Holder>
	{
		private readonly BaseValidCustomerIdSpecification customerIdSpecification;
		private readonly bool showShipToAddress;
		/// <summary>
		/// Resolved on first use, so a controller that never shows ship-to addresses never resolves
		/// the repository.
		/// </summary>
		private readonly Lazy<AddressRepository> addressRepository = new Lazy<AddressRepository>(IoC.Resolve<AddressRepository>);

		public HolderSearchController(BaseValidCustomerIdSpecification customerIdSpecification, ScanItemType scanItemType, bool showShipToAddress, ISearchDataSource<Holder> dataSource)
		: base()
		{
			this.ScanItemType = scanItemType;
			this.showShipToAddress = showShipToAddress;
			this.customerIdSpecification = customerIdSpecification;
			DataSource = dataSource;
		}

		public override string InvalidUnknownItemMessage => LocalizableStrings.InvalidUnknownCustomerMessage;

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanCustomer;

		public override ScanItemType ScanItemType { get; }

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<Holder>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var mId = scannedItem.TagValueOrDefault();

			if (!mId.HasValue())
				return null;

			return new SearchItem { MId = mId, DisplayText = mId };
		}

		protected override SearchItem ConvertToSearchItem(Holder holder)
		{
			if (holder == null)
				return null;

			var result = new SearchItem
			{
				DisplayText = holder.FullName,
				TId = holder.TId,
				MId = holder.MId,
				SecondaryText = GetSecondaryText(holder.ShipToAddressId),
				RawObject = holder
			};

			// For unknown rows the note replaces any address lines. For example, an unknown holder
			// with MId 12345 shows only the no-exact-match text formatted with 12345.
			if (result.IsUnknownItem)
			{
				result.SecondaryText = new List<string>()
				{
					LocalizableStrings.NoExactCustomerMatch.FormatUsing(holder.MId),
				};
			}

			return result;
		}

		/// <summary>
		/// Returns null unless addresses are enabled and the id has a value. A missing address
		/// record also gives null through the null-conditional.
		/// </summary>
		private List<string> GetSecondaryText(int? shipToAddressId) => showShipToAddress && !shipToAddressId.DoesNotHaveValue() ? addressRepository.Value.Get(shipToAddressId.Value)?.PodDisplayAddress : null;

		public override bool UnknownItemValidate(string value)
		{
			// The typed text is wrapped as a tag in a ScannedItem, so the same specification that
			// judges scans also judges manual entry.
			var scannedItem = new ScannedItem
			{
				Tag = new Tag { Value = value }
			};

			return customerIdSpecification.IsSatisfiedBy(scannedItem);
		}
	}
}
