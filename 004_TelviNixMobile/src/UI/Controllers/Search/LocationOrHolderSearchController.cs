/*
 * Lets one search screen accept either a branch location or a holder, with a caller-supplied data
 * source of LocationOrHolder items and the BranchLocationOrHolder scan type. Scans give a bare row
 * keyed by the tag text. Query results use the wrapper's display name and item id, and add ship-to
 * address lines only for wrapped holders when enabled. A typed value passes if it meets either the
 * customer id rule or the location string rule.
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
	public class LocationOrHolderSearchController : SearchController<LocationOrHolder>
	{
		private readonly ValidCustomerIdSpecification customerIdSpecification;
		private readonly ValidLocationStringSpecification validLocationStringSpecification;
		private readonly bool showShipToAddress;
		/// <summary>
		/// Lazy, so the repository is resolved only when an address is actually looked up.
		/// </summary>
		private readonly Lazy<AddressRepository> addressRepository = new Lazy<AddressRepository>(IoC.Resolve<AddressRepository>);

		public LocationOrHolderSearchController(ValidCustomerIdSpecification customerIdSpecification, ValidLocationStringSpecification validLocationStringSpecification, bool showShipToAddress, ISearchDataSource<LocationOrHolder> dataSource)
		{
			this.showShipToAddress = showShipToAddress;
			this.customerIdSpecification = customerIdSpecification;
			this.validLocationStringSpecification = validLocationStringSpecification;
			DataSource = dataSource;
		}

		public override string InvalidUnknownItemMessage => LocalizableStrings.InvalidUnknownCustomerMessage;

		public override string ScanViewTitle => LocalizableStrings.ViewTitleScanCustomer;

		public override ScanItemType ScanItemType => ScanItemType.BranchLocationOrHolder;

		public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results) => results.Cast<LocationOrHolder>().Select(ConvertToSearchItem).ToList();

		public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
		{
			var mId = scannedItem.TagValueOrDefault();

			if (!mId.HasValue())
				return null;

			return new SearchItem { MId = mId, DisplayText = mId };
		}

		protected override SearchItem ConvertToSearchItem(LocationOrHolder locationOrHolder)
		{
			if (locationOrHolder == null)
				return null;

			return new SearchItem
			{
				DisplayText = locationOrHolder.ItemDisplayName,
				TId = locationOrHolder.ItemId.Value,
				SecondaryText = GetSecondaryText(locationOrHolder),
				RawObject = locationOrHolder
			};
		}

		private List<string> GetSecondaryText(LocationOrHolder locationOrHolder)
		{
			// Locations never get address lines. Only a RawObject that is a Holder with a ship-to
			// address id is looked up, and a missing address record yields null.
			if (showShipToAddress && (locationOrHolder.RawObject is Holder holder && !holder.ShipToAddressId.DoesNotHaveValue()))
			{
				return addressRepository.Value.Get(holder.ShipToAddressId.Value)?.PodDisplayAddress;
			}

			return null;
		}

		public override bool UnknownItemValidate(string value)
		{
			var scannedItem = new ScannedItem
			{
				Tag = new Tag { Value = value }
			};

			// The customer id rule runs first, and the location rule runs only when it fails. A
			// value accepted as a customer id therefore never reaches the location check.
			return customerIdSpecification.IsSatisfiedBy(scannedItem) || validLocationStringSpecification.IsSatisfiedBy(scannedItem);
		}
	}
}
