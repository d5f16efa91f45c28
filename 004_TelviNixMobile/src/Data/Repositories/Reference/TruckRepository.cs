/*
 * Reads trucks from the reference database, where they are location rows whose Type is "Truck",
 * and maps each one to a Truck with its custom info attached. The custom info repository comes
 * from the IoC container, and every conversion runs one more query for that info.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class TruckRepository(IDatabaseManager databaseManager)
        : BaseRepository<LocationTable, Truck>(DatabaseType.Reference, databaseManager)
    {
        private readonly CustomInfoRepository customInfoRepository = IoC.Resolve<CustomInfoRepository>();

        public IEnumerable<Truck> GetTrucks()
        {
            // Rows with an id of zero or below are excluded here; the single-truck lookups below
            // have no such filter.
            return GetListAsModels(l => l.Type == "Truck" && l.Id > 0);
        }

        public virtual Truck GetTruck(int truckId)
        {
            return GetSingleItemAsModel(l => l.Type == "Truck" && l.Id == truckId);
        }

        public Truck GetTruckByMId(string mId)
        {
            // A null or empty id returns null without querying.
            if (mId.DoesNotHaveValue())
            {
                return null;
            }

            // Both sides are upper-cased, so the match ignores letter case.
            mId = mId.ToUpper();

            return GetSingleItemAsModel(l => l.Type == "Truck" && l.Str.ToUpper() == mId);
        }

        protected override Truck ConvertToModel(LocationTable table)
        {
            var truck = new Truck
            {
                MId = table.Str,
                Name = table.Name,
                TId = table.Id,
                SortOrder = table.SortOrder,
                LotNumberId = table.LotNumberId,
                PermissionType = (LocationPermissionTypes)table.PermissionType
            };

            // Custom info is fetched for categories 6 and 15 only, and it is keyed by the location
            // id.
            truck.CustomInfo = customInfoRepository.GetByItemIdAndCategoryIds(table.Id, [6, 15]).ToList();

            return truck;
        }
    }
}
