/*
 * Reads assets from the local database by tag number, serial number or id, and inserts new ones.
 * Lookups scrub their input before matching, then pass the row through ConvertToAsset, which also
 * opens a second connection to check whether the asset is a container. Store gives each new row an
 * id one above the current highest id, then inserts it.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AssetRepository
    {
        private readonly IDatabaseManager databaseManager;
        private readonly IEventTracker eventTracker;

        public AssetRepository(IDatabaseManager databaseManager, IEventTracker eventTracker)
        {
            this.databaseManager = databaseManager;
            this.eventTracker = eventTracker;
        }

        /// <summary>
        /// The input is scrubbed the same way as a tag number before the lookup, so stored TrackNum
        /// values only match if they are in that scrubbed form. If several rows match, the first is
        /// returned; if none match, the result is null.
        /// </summary>
        public Asset GetByTrackNum(string trackNum)
        {
            trackNum = trackNum.ScrubAsTagNumber();
            using (var connection = databaseManager.ConnectionFor<AssetTable>())
            {
                var assetTable = connection.Table<AssetTable>().FirstOrDefault(a => a.TrackNum == trackNum);
                return ConvertToAsset(assetTable);
            }
        }

        /// <summary>
        /// The serial number is compared against the CrossRef column after scrubbing; the result is
        /// null when nothing matches.
        /// </summary>
        public Asset GetBySerialNumber(string serialNumber)
        {
            serialNumber = serialNumber.ScrubAsSerialNumber();
            using (var connection = databaseManager.ConnectionFor<AssetTable>())
            {
                var assetTable = connection.Table<AssetTable>().FirstOrDefault(a => a.CrossRef == serialNumber);
                return ConvertToAsset(assetTable);
            }
        }

        public Asset GetById(int assetId)
        {
            using (var connection = databaseManager.ConnectionFor<AssetTable>())
            {
                var assetTable = connection.Table<AssetTable>().FirstOrDefault(a => a.Id == assetId);
                return ConvertToAsset(assetTable);
            }
        }

        /// <summary>
        /// A null row gives a null result, so each lookup can pass its FirstOrDefault result
        /// straight through.
        /// </summary>
        private Asset ConvertToAsset(AssetTable a)
        {
            if (a == null)
            {
                return null;
            }

            // ExpDate is stored as text and read with DateTime.Parse, which throws on text it
            // cannot parse; null is used when HasValue reports no value. IsContainer runs a
            // separate query for each conversion.
            var result = new Asset
            {
                Id = a.Id,
                HolderStr = a.HolderStr,
                ProductCodeId = a.ProductCodeId,
                SerialNumber = a.CrossRef,
                TrackNum = a.TrackNum,
                OrderItemOwnerFlagId = a.OrderItemOwnerFlagId,
                LocationId = a.LocationId,
                OwnershipId = a.OwnershipId,
                UseStateId = a.UseStateId,
                LotNumber = a.LotNumber,
                ExpDate = a.ExpDate.HasValue() ? (DateTime?)DateTime.Parse(a.ExpDate) : null,
                IsContainer = IsContainer(a.Id),
                Status = (AssetStatus)a.Status
            };
            return result;
        }

        /// <summary>
        /// An asset counts as a container when at least one Containers row refers to its id.
        /// </summary>
        private bool IsContainer(int assetId)
        {
            using (var connection = databaseManager.ConnectionFor<AssetTable>())
            {
                return
                    connection.Table<ContainerTable>()
                        .FirstOrDefault(c => c.AssetId == assetId) != null;
            }
        }

        /// <summary>
        /// Failures while inserting are reported to the event tracker and then rethrown to the
        /// caller.
        /// </summary>
        public void Store(AssetEntry assetEntry, int locationId, int productCodeId, int ownershipId, int useStateId)
        {
            // The new id is computed before the insert, in its own connection. For example, a
            // highest existing id of 41 gives 42, and an empty table gives 1. A null serial number
            // is stored as an empty string and a null owner flag as 0.
            AssetTable assetTable = new AssetTable
            {
                Id = GetMax() + 1,
                CrossRef = assetEntry.SerialNumber ?? string.Empty,
                LocationId = locationId,
                OrderItemOwnerFlagId = assetEntry.OrderItemOwnerFlagId ?? 0,
                OwnershipId = ownershipId,
                ProductCodeId = productCodeId,
                TrackNum = assetEntry.TagValueOrDefault(),
                UseStateId = useStateId,
                HolderStr = string.Empty,
                LotNumber = string.Empty
            };
            try
            {
                using (var connection = databaseManager.ConnectionFor<AssetTable>())
                {
                    connection.Insert(assetTable);
                }
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the highest asset id, or 0 when the table has no rows.
        /// </summary>
        private int GetMax()
        {
            using (var connection = databaseManager.ConnectionFor<AssetTable>())
            {
                return connection.Table<AssetTable>().OrderByDescending(a => a.Id).FirstOrDefault()?.Id ?? 0;
            }
        }
    }
}
