/*
 * Queries and counts locations in the reference database by id, by type name and by permission
 * level. It also runs capped text searches and looks up locations by their string id or delivery
 * id. The pipe-separated filter strings used by GetByFilter and CountByFilter are decoded into
 * ids, type names and a "limited" flag, which then feed the shared Get or Count helper. Every
 * query except the delivery-id lookups, GetLocation and id-only counts excludes rows whose Id is
 * not positive. Without the limited flag, Get drops locations that are not Full after loading
 * them, while Search and Count filter on PermissionType 0 in SQL.
 */
#region

using ServiceStack;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

#endregion

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class LocationRepository : BaseRepository<LocationTable, Location>, ILocationRepository
{
    public LocationRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public IEnumerable<Location> GetAllLocations(bool includeLimitedPermissionLocations)
    {
        return Get(includeLimitedPermissionLocations: includeLimitedPermissionLocations);
    }

    public IEnumerable<Location> GetBranchLocations(bool includeLimitedPermissionLocations)
    {
        return Get(nameof(LocationType.Branch), includeLimitedPermissionLocations);
    }

    public IEnumerable<Location> GetResellerLocations()
    {
        // Reseller and supplier lookups never include limited-permission locations.
        return Get(nameof(LocationType.Reseller), false);
    }

    public IEnumerable<Location> GetSupplierLocations()
    {
        return Get(nameof(LocationType.Supplier), false);
    }

    private IEnumerable<Location> Get(string locationType, bool includeLimitedPermissionLocations)
    {
        return Get([locationType], includeLimitedPermissionLocations: includeLimitedPermissionLocations);
    }

    public IEnumerable<Location> GetByFilter(string filter)
    {
        var (ids, locationTypes, limited) = DecodeFilter(filter);
        return Get(locationTypes, ids, limited);
    }

    /// <summary>
    /// Each enum value is turned into its name, so the query compares against the same text stored
    /// in the Type column.
    /// </summary>
    public IEnumerable<Location> GetByLocationType(LocationType[] locationTypes)
        => Get(locationTypes.Select(MapLocationType), null);

    /// <summary>
    /// Only these five enum values are mapped, and any other value throws.
    /// </summary>
    private string MapLocationType(LocationType locationType) => locationType switch
    {
        LocationType.Branch => nameof(LocationType.Branch),
        LocationType.Reseller => nameof(LocationType.Reseller),
        LocationType.Supplier => nameof(LocationType.Supplier),
        LocationType.Truck => nameof(LocationType.Truck),
        LocationType.Sales => nameof(LocationType.Sales),
        _ => throw new ArgumentOutOfRangeException(nameof(locationType), locationType, null)
    };

    /// <summary>
    /// When both ids and types are given, a row matches if it has one of the ids or one of the
    /// types. When neither is given, every location with a positive Id is returned.
    /// </summary>
    private IEnumerable<Location> Get(IEnumerable<string>? locationTypes = null, IEnumerable<int>? ids = null, bool includeLimitedPermissionLocations = false)
    {
        locationTypes = locationTypes ?? Enumerable.Empty<string>();
        ids = ids ?? Enumerable.Empty<int>();
        IEnumerable<Location>? locationList;
        if (ids.Any() && locationTypes.Any())
        {
            //ids or locationTypes
            locationList = GetListAsModels(l =>
                (ids.Contains(l.Id) || locationTypes.Contains(l.Type)) && l.Id > 0);
        }
        else if (ids.Any())
        {
            locationList = GetListAsModels(l => ids.Contains(l.Id) && l.Id > 0);
        }
        else if (locationTypes.Any())
        {
            locationList = GetListAsModels(l => locationTypes.Contains(l.Type) && l.Id > 0);
        }
        else
        {
            locationList = GetListAsModels(l => l.Id > 0).ToList();
        }

        if (!includeLimitedPermissionLocations)
        {
            // The permission filter runs in memory on the converted models, after the database
            // query.
            locationList = locationList.Where(l => l.PermissionType == LocationPermissionTypes.Full);
        }

        return locationList;
    }

    /// <summary>
    /// Splits on "|". Numeric segments become ids, a segment equal to "limited" in any case sets
    /// the flag, and every other segment is recased to a leading capital to match type names. For
    /// example, "12|branch|LIMITED" gives ids [12], types ["Branch"] and the flag set.
    /// </summary>
    private (List<int> ids, List<string> locationTypes, bool includeLimitedPermissionLocations) DecodeFilter(
        string filter)
    {
        var idsAndTypesinFilter = filter.Split('|');
        var ids = new List<int>();
        var locationTypes = new List<string>();
        var includeLimitedPermissionLocations = false;
        foreach (var idOrLocationType in idsAndTypesinFilter)
        {
            if (int.TryParse(idOrLocationType, out var intResult))
            {
                ids.Add(intResult);
                continue;
            }

            // Recasing "bRANCH" gives "B" plus "ranch", which is "Branch".
            var first = idOrLocationType.Substring(0, 1).ToUpper();
            var rest = idOrLocationType.Substring(1, idOrLocationType.Length - 1).ToLower();
            var updatedFormat = first + rest;
            if (updatedFormat.ToLower() == "limited")
            {
                includeLimitedPermissionLocations = true;
                continue;
            }

            locationTypes.Add(updatedFormat);
        }

        return (ids, locationTypes, includeLimitedPermissionLocations);
    }

    public IEnumerable<Location> Search(string? input, string[] locationTypes, bool includeLimitedPermissionLocations)
    {
        const string baseQuery =
            $"""
             select l.*
             from Locations l
             where l.Id > 0
             """;

        // Permission and type conditions are appended before the text match, so the arguments are
        // added in placeholder order.
        var query = baseQuery;
        if (!includeLimitedPermissionLocations)
        {
            query += " and l.PermissionType = 0";
        }
        
        var args = new List<object>();

        if (locationTypes.HasItems())
        {
            var typeFilter = "";
            var isFirst = true;
            foreach (var locationType in locationTypes)
            {
                args.Add(locationType);
                // The type tests are joined with "or" and wrapped in parentheses, so they combine
                // with the other conditions as a single and-term.
                typeFilter += isFirst ? 
                    "l.Type = ?" : 
                    " or l.Type = ?";
                isFirst = false;
            }

            query += $" and ({typeFilter})";
        }
        
        if (input.HasValue())
        {
            var matchString = new SearchString(input!).ToFuzzyMatchExpression();
            // The match expression is bound twice, each time followed by a single backslash used
            // as the LIKE escape character. This fills the four placeholders in order.
            args.AddRange([matchString, "\\", matchString, "\\"]);
            query += 
                """
                 and (Upper(l.Str) like ? escape ?
                 or Upper(l.Name) like ? escape ?)
                """;

            (query, args) = AddOrdering(query, args, input, "l.str", "l.Name");
        }

        // The limit comes last, after any ordering, and caps the result at 200 rows.
        query += " limit 200";

        return QueryItemsAsModels(query, args.ToArray());
    }

    public IEnumerable<Location> SearchByNameAndDeliveryId(string? input)
    {
        const string baseQuery =
            $"""
             select l.*
             from Locations l
             where l.Id > 0
             """;

        var query = baseQuery;
        
        var args = new List<object>();

        if (input.HasValue())
        {
            var matchString = new SearchString(input!).ToFuzzyMatchExpression();
            args.AddRange([matchString, "\\", matchString, "\\"]);
            // Only locations with a non-empty DeliveryId can match a text search. Without input,
            // every location with a positive Id is returned, up to the limit.
            query += 
                """
                 and (Upper(l.DeliveryId) like ? escape ?
                 or Upper(l.Name) like ? escape ?)
                 and length(l.DeliveryId) > 0
                """;

            (query, args) = AddOrdering(query, args, input, "l.DeliveryId", "l.Name");
        }

        query += " limit 200";

        return QueryItemsAsModels(query, args.ToArray());
    }

    public bool HasTrucks()
    {
        // The count is a single row, so the result is greater than zero when any Truck row exists.
        return ExecuteScalar<int>("select count(*) from Locations where Type = 'Truck' limit 1") > 0;
    }

    public int CountAllLocations(bool includeLimitedPermissionLocations)
    {
        return Count(includeLimitedPermissionLocations: includeLimitedPermissionLocations);
    }

    public int CountBranches(bool includeLimitedPermissionLocations)
    {
        return Count(nameof(LocationType.Branch), includeLimitedPermissionLocations);
    }

    public int CountResellerLocations()
    {
        return Count(nameof(LocationType.Reseller), false);
    }

    public int CountSupplierLocations()
    {
        return Count(nameof(LocationType.Supplier), false);
    }

    public int CountTrucks()
    {
        return Count(nameof(LocationType.Truck), false);
    }

    private int Count(string locationType, bool includeLimitedPermissionLocations)
    {
        return Count([locationType], includeLimitedPermissionLocations: includeLimitedPermissionLocations);
    }

    private int Count(IEnumerable<string>? locationTypes = null, IEnumerable<int>? ids = null, bool includeLimitedPermissionLocations = false)
    {
        // A "limited" entry in the type list is treated as the permission flag and removed before
        // placeholders are built.
        var filteredLocationTypes = locationTypes?.ToList() ?? [];
        if (filteredLocationTypes.Contains("limited"))
        {
            includeLimitedPermissionLocations = true;
            filteredLocationTypes.Remove("limited");
        }

        // Type names are bound as arguments, one "?" each, while ids are written into the SQL as
        // comma-separated text. For example, types ["Branch","Truck"] with no ids and no limited
        // flag give "where Type in (?,?) and Id > 0 and PermissionType = 0".
        var sqlLocationTypes = string.Join(",", Enumerable.Repeat('?', filteredLocationTypes.Count));
        var sqlIds = ids?.ToCsv().Trim();

        string? whereClause = null;
        if (sqlIds.HasValue() && sqlLocationTypes.HasValue())
        {
            whereClause = $"where (Id in ({sqlIds}) or Type in ({sqlLocationTypes})) and Id > 0";
        }
        else if (sqlIds.HasValue())
        {
            whereClause = $"where Id in ({sqlIds})";
        }
        else if (sqlLocationTypes.HasValue())
        {
            whereClause = $"where Type in ({sqlLocationTypes}) and Id > 0";
        }

        if (!includeLimitedPermissionLocations)
        {
            //ternary to not add where in case no where has been defined
            whereClause += whereClause.HasValue() ? " and PermissionType = 0" : " where PermissionType = 0";
        }

        return ExecuteScalar<int>($"select count(1) from Locations {whereClause}", filteredLocationTypes.Cast<object>().ToArray());
    }

    public int CountByFilter(string? filter)
    {
        if (filter.DoesNotHaveValue())
        {
            // An empty filter counts every location with PermissionType 0, with no Id condition.
            return Count();
        }
        
        var (ids, locationTypes, limited) = DecodeFilter(filter!);
        return Count(locationTypes, ids, limited);
    }

    public int CountLocationsWithDeliveryId()
    {
        return ExecuteScalar<int>($"select count(1) from Locations where length(DeliveryId) > 0");
    }

    protected override Location ConvertToModel(LocationTable table)
    {
        LocationType? type = null;
        // A Type string that does not parse as a LocationType leaves the model's Type null.
        if (table.Type.TryParseEnum<LocationType>(out var locationType))
        {
            type = locationType;
        }

        return new Location()
        {
            MId = table.Str,
            Name = table.Name,
            TId = table.Id,
            SortOrder = table.SortOrder,
            LotNumberId = table.LotNumberId,
            DeliveryId = table.DeliveryId,
            Type = type,
            PermissionType = (LocationPermissionTypes)table.PermissionType,
            AddressId = table.AddressId
        };
    }

    public Location? GetLocation(int? locationId)
    {
        // A null id returns null without querying.
        if (locationId.DoesNotHaveValue())
        {
            return null;
        }
        
        return GetSingleItemAsModel(l => l.Id == locationId);
    }

    public Location? GetByMId(string mId, bool includeLimitedPermissionLocations)
    {
        if (mId.DoesNotHaveValue()) return null;
        // Both sides are uppercased, so the string id match ignores case.
        var mIdLower = mId.ToUpper();
        var location = GetSingleItemAsModel(l => l.Str.ToUpper() == mIdLower);
        // A location that is found but not Full is hidden unless limited locations are requested.
        if (!includeLimitedPermissionLocations && location is { PermissionType: not LocationPermissionTypes.Full })
        {
            return null;
        }

        return location;
    }

    public IEnumerable<Location> GetAllLocationsWithDeliveryId()
    {
        return QueryItemsAsModels($"select * from Locations where length(DeliveryId) > 0");
    }

    public bool LocationExistsWithDeliveryId(string deliveryId)
    {
        return GetByDeliveryId(deliveryId) != null;
    }
    
    public Location? GetByDeliveryId(string? deliveryId)
    {
        // An empty delivery id returns null. Otherwise the match ignores case, as in GetByMId.
        if (deliveryId.DoesNotHaveValue()) return null;
        var deliveryIdLower = deliveryId!.ToUpper();
        return GetSingleItemAsModel(l => l.DeliveryId.ToUpper() == deliveryIdLower);
    }
}
