/*
 * Finds, counts and searches holders and their departments in the Live database; a department is a
 * holder whose ParentId points at another holder. Converting a row also loads its parent and its
 * custom info, so one holder can cost several queries. A lookup by holder string falls back to a
 * location's delivery id. Text searches share one core that filters, ranks through AddOrdering and
 * caps the result at 200 rows.
 */
using ServiceStack;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;
public class HolderRepository : BaseRepository<HolderTable, Holder>, IHolderRepository
{
    private LocationRepository locationRepository;
    private CustomInfoRepository customInfoRepository;

    public HolderRepository(IDatabaseManager databaseManager, LocationRepository locationRepository, CustomInfoRepository customInfoRepository) : base(DatabaseType.Live, databaseManager)
    {
        this.locationRepository = locationRepository;
        this.customInfoRepository = customInfoRepository;
    }

    public int CountHolders(IEnumerable<int>? limitToIds = null)
    {
        // A null or empty id list counts every holder. Otherwise only the listed Ids are counted.
        var ids = limitToIds is null || !limitToIds.Any() ? null : limitToIds.ToCsv().Trim();
        var where = ids.HasValue() ? $"where Id in ({ids})" : null;
        return ExecuteScalar<int>($"select count(1) from Holders {where}");
    }
    /// <summary>
    /// The parent id is written into the SQL text. A holder with no departments gives 0.
    /// </summary>
    public int CountDepartmentsOf(int parentHolderId) => ExecuteScalar<int>($"select count(1) from Holders where ParentId = {parentHolderId}");

    public Holder? GetByExample(Holder holder)
    {
        // A positive numeric id wins. Only without one is the holder string tried, and with
        // neither the result is null.
        if (holder.TId > 0)
        {
            return Get(holder.TId);
        }

        if (holder.MId.HasValue())
        {
            return GetByHolderStr(holder.MId);
        }

        return null;
    }

    public virtual Holder? Get(int holderTId) => GetSingleItemAsModel(h => h.Id == holderTId);

    public Holder? GetByHolderStr(string? holderStr)
    {
        if (holderStr.DoesNotHaveValue())
        {
            return null;
        }

        // Upper-casing both sides makes the match case-insensitive. Null or empty input returns
        // null without querying.
        var holderStrUpper = holderStr!.ToUpper();
        return GetSingleItemAsModel(h => h.HolderStr.ToUpper() == holderStrUpper);
    }

    public Holder? GetByHolderStrOrDeliveryId(string holderStrOrDeliveryId)
    {
        var holderByMid = this.GetByHolderStr(holderStrOrDeliveryId);
        if (holderByMid is not null)
        {
            return holderByMid;
        }

        // If no holder has that string, a location with that delivery id becomes a minimal Holder
        // carrying only MId and Name. Its TId stays at its default, and this Holder is never
        // stored.
        var location = locationRepository.GetByDeliveryId(holderStrOrDeliveryId);
        if (location is not null)
        {
            return new Holder
            {
                MId = location.DeliveryId,
                Name = location.Name
            };
        }

        return null;
    }

    /// <summary>
    /// True as soon as any holder names this one as its parent.
    /// </summary>
    public bool HasDepartments(int holderTId) => GetFirstItemAsModel(h => h.ParentId == holderTId) is not null;

    public IEnumerable<Holder> SearchHolders(string? input, IEnumerable<int>? limitToIds = null)
    {
        if (input.DoesNotHaveValue())
        {
            // An empty search returns the limited ids, or every holder when there are none, and
            // skips the 200-row cap.
            return limitToIds.HasItems() ? GetMany(limitToIds!) : GetAll();
        }
        return SearchHoldersCore(input, limitToIds);
    }

    public IEnumerable<Holder> SearchDepartmentsOf(string? input, int parentHolderId)
    {
        if (input.DoesNotHaveValue())
        {
            // Empty input lists all departments of the parent, sorted by holder string and then
            // name, with no limit.
            var noSearch = $@"select * from Holders where ParentId = {parentHolderId} order by HolderStr, HolderName";
            return QueryItemsAsModels(noSearch);
        }
        return SearchHoldersCore(input, parentHolderId: parentHolderId);
    }

    private IEnumerable<Holder> SearchHoldersCore(string? input, IEnumerable<int>? limitToIds = null, int? parentHolderId = null)
    {
        var query = "select * from Holders h";
        List<object> queryParams = [];
        var searchStringCte = new SearchString(input!);
        var kindOfWorkMatchExpression = searchStringCte.ToFuzzyMatchExpression(forceUpperCase: true);
        // One fuzzy pattern, with a backslash as escape, is bound twice: once for HolderStr and
        // once for HolderName.
        queryParams.AddRange([kindOfWorkMatchExpression, @"\", kindOfWorkMatchExpression, @"\"]);
        query += $@" where (Upper(h.HolderStr) like ? escape ?
                            or Upper(h.HolderName) like ? escape ?)";

        if (limitToIds is not null && limitToIds.Any())
        {
            var ids = limitToIds.ToCsv().Trim();
            query += $" and h.Id in ({ids})";
        }

        if (parentHolderId.HasValue)
        {
            query += $" and h.ParentId = {parentHolderId.Value}";
        }

        (query, queryParams) = AddOrdering(query, queryParams, input, "h.HolderStr", "h.HolderName");

        // The limit is appended only after AddOrdering has extended both the query and its
        // parameter list, so it caps the ordered result.
        query += " limit 200";

        return QueryItemsAsModels(query, queryParams.ToArray());
    }

    /// <summary>
    /// ParentHolder is loaded through Get for any positive ParentId, which converts the parent too
    /// and so walks up the chain. Custom info is then read in the HolderInfo category by the
    /// holder's TId.
    /// </summary>
    protected override Holder ConvertToModel(HolderTable table)
    {
        var holder = new Holder
        {
            TId = table.Id,
            Name = table.HolderName,
            MId = table.HolderStr,
            DeliveryReceiptEmailAddress = table.ReceiptEmailAddress,
            CustomerAuditReceiptEmailAddress = table.CustomerAuditReceiptEmailAddress,
            MandatoryReceiptEmailAddress = table.MandatoryReceiptEmailAddress,
            ParentHolder = table.ParentId > 0 ? Get(table.ParentId) : null,
            IsLeaf = table.IsLeaf,
            ShipToAddressId = table.ShipToAddressId,
            PrimaryServicingLocationId = table.PrimaryServicingLocationId
        };

        holder.CustomInfo = customInfoRepository.GetByItemIdAndCategory(holder.TId, (int)CustomInfoTypeCategories.HolderInfo).ToList();

        return holder;
    }

    public IEnumerable<Holder> GetMany(IEnumerable<int> ids)
    {
        // The empty check runs before the ids are joined, so an empty list returns without a
        // query. No 200-row cap applies here.
        if (ids.None()) return Enumerable.Empty<Holder>();

        var commaSeparatedIds = ids?.ToCsv().Trim();

        var query = $@"select *
                        from Holders h
                        where h.Id in ({commaSeparatedIds})";

        return QueryItemsAsModels(query);
    }
}
