/*
 * Finds the price a device should use for a product on an order, reading TripProductPricesTable
 * rows from the live database through the base repository. GetPrice first rejects orders with no
 * holder at all, and planned orders whose delivery date is too far in the past. It then resolves
 * the holder id and tries a row tied to that holder, trip number and delivery branch. If none
 * matches, it falls back to a default row keyed by holder 0, an empty trip number and branch 0.
 * ConvertToModel maps each row to the model.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class TripProductPriceRepository : BaseRepository<TripProductPricesTable, TripProductPrice>, ITripProductPriceRepository
    {
        private readonly IHolderRepository holderRepository;

        public TripProductPriceRepository(
            IDatabaseManager databaseManager,
            IHolderRepository holderRepository
            )
            : base(DatabaseType.Live, databaseManager)
        {
            this.holderRepository = holderRepository;
        }

        /// <summary>
        /// Returns null when neither HolderId nor HolderStr is set. Example: with 7 days and a UTC
        /// date of the 10th, the cutoff is the 3rd at midnight, so a planned order due at or before
        /// that time returns null and a later one proceeds.
        /// </summary>
        public TripProductPrice GetPrice(string currency, Order order, int? productCodeId, int? hardGoodProductCodeId, int? serviceProductCodeId, int daysInPastTripPricingIsEligibleToSendToDevices)
        {
            if (!order.HolderId.HasValue && !order.HolderStr.HasValue())
                return null;

            if (order.IsPlanned && order.PlannedDeliveryDate <= DateTime.UtcNow.Date.AddDays(-daysInPastTripPricingIsEligibleToSendToDevices))
                return null; // Can't get pricing for this trip number, wasn't created on a device and it's outside of the past days pricing is eligible to get

            // An explicit HolderId takes priority. Otherwise the holder string is looked up, and a
            // failed lookup leaves holderId null.
            var holderId = order.HolderId ?? holderRepository.GetByHolderStr(order.HolderStr)?.TId;

            if (!holderId.HasValue && order.IsPlanned) // It is valid not to have a holder for non-planned orders
                return null;

            TripProductPrice price = null;

            // Unplanned orders without a holder skip the specific lookup and go straight to the
            // default price.
            if (holderId.HasValue)
                price = GetMatchingPriceFor(holderId, order.TripNumber, hardGoodProductCodeId, productCodeId, serviceProductCodeId, order.DeliverFromLocationId, currency);

            // If we didn't find a matching price for a holder and trip number, get the default price
            return price ?? GetMatchingPriceFor(0, string.Empty, hardGoodProductCodeId, productCodeId, serviceProductCodeId, 0, currency);
        }

        /// <summary>
        /// Every key must be equal, including the trip number and branch, while a null currency
        /// matches any currency. If several rows match, the first one returned is used, with no
        /// ordering applied.
        /// </summary>
        private TripProductPrice GetMatchingPriceFor(int? holderId, string tripNumber, int? hardGoodProductCodeId, int? productCodeId, int? serviceProductCodeId, int branchLocationId, string currency)
        {
            return GetListAsModels(p =>
                    (p.Currency == currency || currency == null)
                    && p.HolderId == holderId
                    && p.TripNumber == tripNumber
                    && p.ProductCodeId == productCodeId
                    && p.HardGoodProductCodeId == hardGoodProductCodeId
                    && p.ServiceProductCodeId == serviceProductCodeId
                    && p.BranchLocationId == branchLocationId)
                .FirstOrDefault();
        }

        protected override TripProductPrice ConvertToModel(TripProductPricesTable table)
        {
            return new TripProductPrice
            {
                Id = table.Id,
                TripNumber = table.TripNumber,
                TripDate = DateTime.Parse(table.TripDate),
                HolderId = table.HolderId,
                Currency = table.Currency,
                ProductCodeId = table.ProductCodeId,
                HardGoodProductCodeId = table.HardGoodProductCodeId,
                ServiceProductCodeId = table.ServiceProductCodeId,
                Price = table.Price,
                TaxRate = table.TaxRate,
                BranchLocationId = table.BranchLocationId,
                UnitOfMeasureId = table.UnitOfMeasureId,
            };
        }
    }
}
