/*
 * Looks up material codes in the reference database by id, by a fuzzy name search capped at 200
 * rows, or as a total count, and maps each row to a MaterialCode model.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
  public class MaterialCodeRepository : BaseRepository<MaterialCodesTable, MaterialCode>
  {
    public MaterialCodeRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public MaterialCode Get(int id)
    {
      return GetSingleItemAsModel(mc => mc.Id == id);
    }

    /// <summary>
    /// With empty input no filter or ordering is added, so the first 200 rows come back in database
    /// order. Otherwise the upper-cased name is matched against the SearchString pattern with
    /// backslash as the escape character, and AddOrdering runs before the limit is appended.
    /// </summary>
    public IEnumerable<MaterialCode> SearchMaterialCodes(string input)
    {
      string query = @"select
                              mc.Id,
                              mc.Name,
                              mc.Description
                          from MaterialCodes mc";

      var args = new List<object>();

      if (input.HasValue())
      {
        string searchExpression = new SearchString(input).ToFuzzyMatchExpression(true);
        args.AddRange(new[] { searchExpression, @"\" });

        query += " where Upper(mc.Name) like ? escape ?";
        (query, args) = BaseRepository.AddOrdering(query, args, input, "mc.Name");
      }

      query += " limit 200";
      return QueryItemsAsModels(query, args.ToArray());
    }

    public int CountMaterialCodes()
    {
      // count(1) counts every row, whatever its column values.
      const string query = "select count(1) from MaterialCodes";
      return ExecuteScalar<int>(query);
    }

    protected override MaterialCode ConvertToModel(MaterialCodesTable table)
    {
      return new MaterialCode
      {
        Id = table.Id,
        Name = table.Name,
        Description = table.Description,
      };
    }
  }
}
