/*
 * Loads temporary tag ranges from the reference database and turns each row into a model with its
 * prefix, suffix, numeric length, boundaries and tag type.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class TemporaryTagRangeRepository : BaseRepository<TemporaryTagRangeTable, TemporaryTagRange>, ITemporaryTagRangeRepository
{
    public TemporaryTagRangeRepository(IDatabaseManager databaseManager)
        : base(DatabaseType.Reference, databaseManager)
    {
    }

    public List<TemporaryTagRange> GetAllTemporaryTagRanges()
    {
        // A null result from GetAll becomes an empty list, so callers always get a list.
        return GetAll()?.ToList() ?? new List<TemporaryTagRange>();
    }

    /// <summary>
    /// The numeric TagType column is cast straight to TemporaryTagType without checking that the
    /// value is defined.
    /// </summary>
    protected override TemporaryTagRange ConvertToModel(TemporaryTagRangeTable table)
    {
        return new TemporaryTagRange
        {
            Id = table.Id,
            Prefix = table.Prefix,
            Suffix = table.Suffix,
            NumericLength = table.NumericLength,
            LowerBoundary = table.LowerBoundary,
            UpperBoundary = table.UpperBoundary,
            TagType = (TemporaryTagType)table.TagType
        };
    }
}
