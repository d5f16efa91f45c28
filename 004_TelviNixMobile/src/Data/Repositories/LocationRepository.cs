/*
 * Reads location rows from the local Locations table and turns them into Location or Truck models,
 * using both typed LINQ queries and hand-built SQL. Most list and count calls go through private
 * Get and Count overloads. These combine an optional set of ids and location types, and drop
 * limited-permission rows (PermissionType not 0) unless told to keep them. Filter strings of ids
 * and type names joined by '|' are decoded once by DecodeFilter and feed both paths. Each public
 * method opens its own connection from the injected manager and disposes it before returning, so
 * no state is held between calls.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceStack;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;


namespace TelviNix.Mobile.Data.Repositories
{
    public class LocationRepository
    {
        /// <summary>
        /// Source of a fresh connection for each query; this repository keeps no connection open
        /// between calls.
        /// </summary>
        private readonly IDatabaseManager databaseManager;

        public LocationRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public List<Location> GetAllLocations(bool includeLimitedPermissionLocations)
        {
            return Get(includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        public List<Location> GetBranchLocations(bool includeLimitedPermissionLocations)
        {
            // The type string must match the stored Type value exactly, because the comparison in
            // Get is a plain Contains on the column.
            return Get("Branch", includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        /// <summary>
        /// Reseller and supplier lists always leave out limited-permission rows, because the
        /// single-type Get overload defaults that flag to false.
        /// </summary>
        public List<Location> GetResellerLocations()
        {
            return Get("Reseller");
        }

        public List<Location> GetSupplierLocations()
        {
            return Get("Supplier");
        }

        private List<Location> Get(string locationType, bool includeLimitedPermissionLocations = false)
        {
            // Wraps the single type in an array so the shared Get builds a type-only query.
            return Get(new[] {locationType}, includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        /// <summary>
        /// The filter is decoded into ids, capitalised type names and a flag. For example,
        /// "12|branch|LIMITED" gives ids [12], types ["Branch"] and the flag set to true.
        /// </summary>
        public List<Location> GetByFilter(string filter)
        {
            var (ids, locationTypes, includeLimitedPermissionLocations) = DecodeFilter(filter);

            var locations = Get(locationTypes, ids, includeLimitedPermissionLocations);

            return locations;
        }

        private List<Location> Get(IEnumerable<string> locationTypes = null, IEnumerable<int> ids = null, bool includeLimitedPermissionLocations = false)
        {
            // Replacing nulls with empty sequences lets the branch tests below call Any() without
            // null checks.
            locationTypes = locationTypes ?? Enumerable.Empty<string>();
            ids = ids ?? Enumerable.Empty<int>();

            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                List<LocationTable> locations;

                // Ids and types are joined with OR, so a row matches if it has a listed id or a
                // listed type. Every branch also requires Id > 0, which keeps rows with zero or
                // negative ids out of all results.
                if (ids.Any() && locationTypes.Any())
                {
                    locations = conn.Table<LocationTable>()
                        .Where(l => ((ids.Contains(l.Id) || locationTypes.Contains(l.Type)) && l.Id > 0))
                        .ToList();
                }
                else if (ids.Any())
                {
                    locations = conn.Table<LocationTable>()
                        .Where(l => (ids.Contains(l.Id) && l.Id > 0))
                        .ToList();
                }
                else if (locationTypes.Any())
                {
                    locations = conn.Table<LocationTable>()
                        .Where(l => (locationTypes.Contains(l.Type) && l.Id > 0))
                        .ToList();
                }
                else
                {
                    locations = conn.Table<LocationTable>()
                        .Where(l => l.Id > 0)
                        .ToList();
                }

                // The permission filter runs in memory after the rows are loaded, not in SQL.
                if (!includeLimitedPermissionLocations)
                {
                    locations = locations.Where(l => l.PermissionType == 0).ToList();
                }

                return locations.ToList().Select(MapToLocation).ToList();
            }
        }

        public List<Truck> GetTrucks()
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                return conn.Table<LocationTable>()
                    .Where(l => (l.Type == "Truck" && l.Id > 0))
                    .ToList()
                    .Select(MapToTruck)
                    .ToList();
            }
        }

        /// <summary>
        /// Splits on '|'. Tokens that parse as int become ids, and any other token becomes a type
        /// name with its first letter upper-cased and the rest lower-cased, so "SUPPLIER" becomes
        /// "Supplier". The token "limited", in any case, is not kept as a type; it sets the flag
        /// that keeps limited-permission rows.
        /// </summary>
        private (List<int>, List<string>, bool) DecodeFilter(string filter)
        {
            var keys = filter.Split('|');

            var idsInFilter = new List<int>();
            var locationTypesInFilter = new List<string>();
            var includeLimitedPermissionLocations = false;

            foreach (var key in keys)
            {
                if (int.TryParse(key, out var id))
                {
                    idsInFilter.Add(id);
                }
                else
                {
                    var locationType = key.Substring(0, 1).ToUpper() + key.Substring(1, key.Length - 1).ToLower();

                    // If locationType is 'Limited', include all permission types.
                    // Otherwise, just add the filter to the list.
                    if (locationType.ToLower() == "limited")
                    {
                        includeLimitedPermissionLocations = true;
                    }
                    else
                    {
                        locationTypesInFilter.Add(locationType);
                    }
                }
            }

            return (idsInFilter, locationTypesInFilter, includeLimitedPermissionLocations);
        }

        /// <summary>
        /// Builds parameterised SQL with '?' placeholders. Parameters are added in the same order
        /// as their placeholders (type first, then the pattern and escape pairs), and that order
        /// must be kept if either list is changed.
        /// </summary>
        public List<Location> Search(string input, string locationType, bool includeLimitedPermissionLocations)
        {
            var sqlQuery = @"select l.*
                          from Locations l
                          where l.Id > 0";

            // The permission condition is written into the SQL here, unlike Get, which filters
            // after loading.
            if (!includeLimitedPermissionLocations)
            {
                sqlQuery += " and l.PermissionType = 0";
            }

            var queryParameters = new List<object>();
            
            if (locationType.HasValue())
            {
                queryParameters.Add(locationType);
                sqlQuery += " and (l.Type = ?)";
            }

            if (input.HasValue())
            {
                // Both the Str and Name conditions are given the same fuzzy pattern, matched
                // against upper-cased columns.
                var fuzzyMatchExpression = new SearchString(input).ToFuzzyMatchExpression(true);

                // Each LIKE takes two parameters, the pattern and the escape character; "\\" is a
                // single backslash in C#.
                queryParameters.AddRange(new [] {$@"{fuzzyMatchExpression}", "\\", $"{fuzzyMatchExpression}", "\\"});
                sqlQuery += @" and (Upper(l.Str) like ? escape ?
                            or Upper(l.Name) like ? escape ?)";

                (sqlQuery, queryParameters) = RepositoryUtilities.AddOrdering(sqlQuery, queryParameters, input, "l.str", "l.Name");
            }

            // Caps the result at 200 rows whether or not a search term was given.
            sqlQuery += " limit 200";

            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                var locations = conn.Query<LocationTable>(sqlQuery, queryParameters.ToArray());
                return locations.Select(MapToLocation).ToList();
            }
        }

        public List<Location> SearchByNameAndDeliveryId(string input)
        {
            var sqlQuery = @"select l.*
                          from Locations l
                          where l.Id > 0";

            var queryParameters = new List<object>();
            
            if (input.HasValue())
            {
                var fuzzyMatchExpression = new SearchString(input).ToFuzzyMatchExpression(true);

                queryParameters.AddRange(new [] {$@"{fuzzyMatchExpression}", "\\", $"{fuzzyMatchExpression}", "\\"});
                // The non-empty DeliveryId condition is added only inside this block. Without
                // input, the query returns up to 200 locations whether or not they have a delivery
                // id, and it has no permission filter.
                sqlQuery += @" and (Upper(l.DeliveryId) like ? escape ?
                            or Upper(l.Name) like ? escape ?)
                            and length(l.DeliveryId) > 0";

                (sqlQuery, queryParameters) = RepositoryUtilities.AddOrdering(sqlQuery, queryParameters, input, "l.DeliveryId", "l.Name");
            }

            sqlQuery += " limit 200";

            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                var locations = conn.Query<LocationTable>(sqlQuery, queryParameters.ToArray());
                
                return locations.Select(MapToLocation).ToList();
            }
        }

        public bool HasTrucks()
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                // Only whether any row comes back matters; the selected constant is never read.
                // Unlike GetTrucks, this query has no Id > 0 condition.
                return conn.Query<Location>("select 1 from Locations where Type = 'Truck' limit 1").Any();
            }
        }

        public int CountAllLocations(bool includeLimitedPermissionLocations)
        {
            return Count(includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        public int CountBranches(bool includeLimitedPermissionLocations)
        {
            return Count("Branch", includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        public int CountResellerLocations()
        {
            return Count("Reseller");
        }

        public int CountSupplierLocations()
        {
            return Count("Supplier");
        }

        /// <summary>
        /// Trucks are counted with the permission filter on, because the single-type overload
        /// defaults the flag to false.
        /// </summary>
        public int CountTrucks()
        {
            return Count("Truck");
        }

        private int Count(string locationType, bool includeLimitedPermissionLocations = false)
        {
            return Count(new[] {locationType}, includeLimitedPermissionLocations: includeLimitedPermissionLocations);
        }

        /// <summary>
        /// Builds a count query from optional types and ids. Types become one '?' each, so
        /// ["Branch", "Reseller"] gives "Type in (?, ?)" with the two strings passed as parameters.
        /// Ids are written straight into the SQL as comma-separated text through ToCsv and take no
        /// parameters.
        /// </summary>
        private int Count(IEnumerable<string> locationTypes = null, IEnumerable<int> ids = null, bool includeLimitedPermissionLocations = false)
        {
            var locationTypeStrings = locationTypes?.ToList() ?? new List<string>();

            // Only the exact lowercase "limited" is caught here; DecodeFilter has already taken
            // the limited token out of filters before they reach this method.
            if (locationTypeStrings.Contains("limited"))
            {
                includeLimitedPermissionLocations = true;
                locationTypeStrings.Remove("limited");
            }

            var sqlQueryLocationTypes = locationTypeStrings.Any()
                ? string.Join(", ", locationTypeStrings.Select(t => "?"))
                : null;
            var sqlQueryIds = ids?.ToCsv().Trim();

            string whereClauseStr = null;

            if (sqlQueryIds.HasValue() && sqlQueryLocationTypes.HasValue())
            {
                whereClauseStr =
                    $"where (Id in ({sqlQueryIds}) or Type in ({sqlQueryLocationTypes})) and Id > 0";
            }
            else if (sqlQueryIds.HasValue())
            {
                // The ids-only branch has no Id > 0 condition, unlike the other two branches.
                whereClauseStr = $"where Id in ({sqlQueryIds})";
            }
            else if (sqlQueryLocationTypes.HasValue())
            {
                whereClauseStr = $"where Type in ({sqlQueryLocationTypes}) and Id > 0";
            }

            if (!includeLimitedPermissionLocations)
            {
                // If no clause was built, whereClauseStr is null, and += on a null string simply
                // produces " where PermissionType = 0". With no types, ids or flag, the query
                // counts every row with PermissionType 0.
                whereClauseStr += whereClauseStr.HasValue() ? " and PermissionType = 0" : " where PermissionType = 0";
            }

            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                return conn.ExecuteScalar<int>($"select count(1) from Locations {whereClauseStr}",
                    locationTypeStrings.Cast<object>().ToArray());
            }
        }

        public int CountByFilter(string filter)
        {
            // With no filter, Count runs with no types or ids, so limited-permission rows are
            // excluded.
            if (filter.DoesNotHaveValue())
            {
                return Count();
            }

            var (ids, locationTypes, includePrivateLocations) = DecodeFilter(filter);

            var count = Count(locationTypes, ids, includePrivateLocations);

            return count;
        }

        public int CountLocationsWithDeliveryId()
        {
             using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                return conn.ExecuteScalar<int>($"select count(1) from Locations where length(DeliveryId) > 0");
            }
        }

        /// <summary>
        /// Returns null for a null row so that GetByDeliveryId can pass a missing match straight
        /// through. The Str column is exposed as MId and the Id column as TId, and the integer
        /// PermissionType is cast to the enum.
        /// </summary>
        private Location MapToLocation(LocationTable locationTable)
        {
            if (locationTable == null)
            {
                return null;
            }

            return new Location()
            {
                MId = locationTable.Str,
                Name = locationTable.Name,
                TId = locationTable.Id,
                SortOrder = locationTable.SortOrder,
                LotNumberId = locationTable.LotNumberId,
                DeliveryId = locationTable.DeliveryId,
                PermissionType = (LocationPermissionTypes)locationTable.PermissionType
            };
        }

        /// <summary>
        /// Unlike MapToLocation, this has no null check and does not copy DeliveryId.
        /// </summary>
        private Truck MapToTruck(LocationTable locationTable)
        {
            return new Truck()
            {
                MId = locationTable.Str,
                Name = locationTable.Name,
                TId = locationTable.Id,
                SortOrder = locationTable.SortOrder,
                LotNumberId = locationTable.LotNumberId,
                PermissionType = (LocationPermissionTypes)locationTable.PermissionType
            };
        }

        public Truck GetTruck(int truckId)
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                // The matching rows are loaded first; SingleOrDefault returns null when there is
                // none and throws if more than one row matches.
                return conn.Table<LocationTable>()
                    .Where(l => (l.Type == "Truck" && l.Id == truckId))
                    .ToList()
                    .Select(MapToTruck)
                    .SingleOrDefault();

            }
        }

        public Location GetLocation(int? locationId)
        {
            // A null id returns null before any connection is opened. This lookup has no Id > 0 or
            // permission condition.
            if (locationId == null)
            {
                return null;
            }

            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                return conn.Table<LocationTable>()
                    .Where(l => (l.Id == locationId))
                    .ToList()
                    .Select(MapToLocation)
                    .SingleOrDefault();

            }
        }

        public Truck GetTruckByMId(string mId)
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                // mId must not be null, since it is upper-cased here. Both sides are upper-cased
                // so the match ignores case.
                mId = mId.ToUpper();
                return conn.Table<LocationTable>()
                    .Where(l => (l.Type == "Truck" && l.Str.ToUpper() == mId))
                    .ToList()
                    .Select(MapToTruck)
                    .SingleOrDefault();

            }
        }

        public Location GetByMId(string mId, bool includeLimitedPermissionLocations)
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                mId = mId.ToUpper();
                var locations = conn.Table<LocationTable>()
                    .Where(l => (l.Str.ToUpper() == mId))
                    .ToList();

                // Limited rows are removed before SingleOrDefault, so a limited duplicate of the
                // same MId does not cause an exception when the flag is false.
                if (!includeLimitedPermissionLocations)
                {
                    locations = locations.Where(l => l.PermissionType == 0).ToList();
                }

                return locations
                    .Select(MapToLocation)
                    .SingleOrDefault();

            }
        }

        public List<Location> GetAllLocationsWithDeliveryId()
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                // Keeps only rows whose DeliveryId has a non-zero length; no Id or permission
                // conditions apply.
                return conn.Query<LocationTable>("select * from Locations where length(DeliveryId) > 0")
                    .Select(MapToLocation)
                    .ToList();

            }
        }

        /// <summary>
        /// True when exactly one row has this delivery id; this inherits GetByDeliveryId's
        /// behaviour when several rows share it.
        /// </summary>
        public bool LocationExistsWithDeliveryId(string deliveryId)
        {
            return GetByDeliveryId(deliveryId) != null;
        }

        public Location GetByDeliveryId(string deliveryId)
        {
            using (var conn = databaseManager.ConnectionFor<LocationTable>())
            {
                // Exact, case-sensitive comparison on DeliveryId. No match yields a null row,
                // which MapToLocation turns into a null result.
                var location = conn.Table<LocationTable>().SingleOrDefault(l => l.DeliveryId == deliveryId);
                return MapToLocation(location);
            }
        }
    }
}
